/*
 * Drives a level-select screen. On start it unlocks the saved levels and pops in eight level
 * buttons one after another, and it loads gameplay when an unlocked button calls level. Escape
 * slides a quit box in and blocks level picks until nofunc slides it away.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsEffects : MonoBehaviour {
	
	public GameObject loadingMenu;
	int lastLevel;
	static int Level =1;
	static int levelCondiotions =1;
	bool btnPress;
	float[] x = new float[]{-2.57f,-0.88f,0.88f,2.6f};
	float[] y = new float[]{0.91f,-0.19f};
	float delay = 0.5f;

	void Start () {
	
		btnPress = false;
		
		Level = 1;
		
		// A missing key reads as 0, so level 1 is always unlocked.
		if(PlayerPrefs.GetInt("Level") == 0){
		
			PlayerPrefs.SetInt("Level",1);
		}
		
		print(PlayerPrefs.GetInt("Level"));
		
		for(int i =1; i <= PlayerPrefs.GetInt("Level"); i++){
		
			GameObject.Find("lock"+i).SetActive(false);
		}
		
		for(int i =1; i <= 8; i++){
			iTween.ScaleTo(GameObject.Find("level"+i),iTween.Hash("x",1f,"y",1f,"z",1f,"time",0.4f,"delay",delay,"easetype",iTween.EaseType.easeOutElastic,"oncomplete","addCollider","oncompletetarget",gameObject));
			
			lastLevel = i;
			if(i < 8){
				
				GameObject.Find("level"+i).GetComponent<BoxCollider>().center = new Vector3(0,0,-0.02f);
				GameObject.Find("level"+i).GetComponent<BoxCollider>().size = new Vector3(0.8f,0.8f,0.2f);
			}
			// Each button starts 0.3 s after the previous one: 0.5 s for level 1 up to 2.6 s for
			// level 8.
			delay = delay + 0.3f;
		}
	}
	
	void addCollider(){
		// lastLevel is already 8 when any tween completes, so each completion call resizes
		// level8's collider.
		if(lastLevel == 8){
				
				GameObject.Find("level8").GetComponent<BoxCollider>().center = new Vector3(0,0,-0.02f);
				GameObject.Find("level8").GetComponent<BoxCollider>().size = new Vector3(0.8f,0.8f,0.2f);
			}
	}
	
	void Update () {
		
		if(Input.GetKey(KeyCode.Escape)){
		
			iTween.MoveTo(GameObject.Find("MainBox"),iTween.Hash("y",-0.11f,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.easeOutBounce));
			btnPress = true;
		}
	}
	
	void level(int num){

	 	// True while the quit box is shown.
	 	if(!btnPress){

			if(num <= PlayerPrefs.GetInt("Level")){

				// Hands the chosen level to gameplay through PlayerPrefs.
				PlayerPrefs.SetInt("levelCondiotions",num);
				loadingMenu.SetActive(true);
                TsAdsManager.ShowAdmobInterstitial();
                Application.LoadLevel("3gamePlay");
			}
		}
	}	
		
	void yesfunc()
	{
		Application.Quit();
	}
	
	void nofunc()
	{
		btnPress = false;
		iTween.MoveTo(GameObject.Find("MainBox"),iTween.Hash("y",10f,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.linear));
	}
}
