/*
 * Opens a pause panel from a button click or the Escape key, but only when the game is neither
 * paused nor in a purchase. Each path sets MyDefine.isStoped first, so further presses are ignored
 * until something clears it. It then instantiates stopPanel under the object named Panel, freezes
 * time and sets isShow1 on the MyAdManger found by the Ad tag. Only the click path also calls the
 * Android plugin's static pausegame.
 */
using UnityEngine;

public class BStop : MonoBehaviour {

	public GameObject stopPanel;

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void ShowStopPanel(){
		GameObject go = (GameObject)Instantiate(stopPanel);
		// Resetting local position and scale after parenting places the panel at the parent's
		// origin at unit size.
		go.transform.parent = GameObject.Find("Panel").transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3(1,1,1);
	}
	
	private void OnClick () {
		if(MyDefine.isStoped ||MyDefine.isBuying){
			return;
		}
		MyDefine.isStoped = true;

		ShowStopPanel();
		Time.timeScale = 0;

		GameObject.FindGameObjectWithTag("Ad").GetComponent<MyAdManger>().isShow1=true;

		 pausegame();
	
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(MyDefine.isStoped ||MyDefine.isBuying){
				return;
			}
			MyDefine.isStoped = true;
			
			ShowStopPanel();
			Time.timeScale = 0;

			GameObject.FindGameObjectWithTag("Ad").GetComponent<MyAdManger>().isShow1=true;
		}
	}

	public void pausegame() {		
		AndroidJavaObject plugin = new AndroidJavaObject("com.game.gm");		
		plugin.CallStatic("pausegame");		
	}	

	public void callpasslevel() {		
		
		
	}	
}
