using UnityEngine;

public class pathcollider2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.name == "Colliders") {
			// Moves truck2 along local x only to -680.1, starting after half a second and taking
			// one second at constant speed.
			iTween.MoveTo(GameObject.Find("truck2"), iTween.Hash("x",(-680.1f), "time", 1f,"delay",0.5f,"islocal",true, "easetype", iTween.EaseType.linear));
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
