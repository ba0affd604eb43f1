/*
 * Ends the game once when this object hits something tagged hurdle or TrafficCar, by flagging
 * Track's trackGameObjects as crashed, vibrating and calling GameOver.
 */
using UnityEngine;

public class hurdleDectecter : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision other) {
		
		if (other.gameObject.tag == "hurdle" || other.gameObject.tag == "TrafficCar") {
			// Setting crashed before GameOver makes any later hit skip this block, so game over
			// runs once.
			if(!GameObject.Find("Track").GetComponent<trackGameObjects>().crashed) {
				GameObject.Find("Track").GetComponent<trackGameObjects>().crashed = true;
				Handheld.Vibrate ();
				GameObject.Find("Track").GetComponent<trackGameObjects>().GameOver();
				
			}
		}
	}
}
