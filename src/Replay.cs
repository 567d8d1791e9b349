/*
 * Restarts the current scene at the same level after clearing the fight-start flag and raising the
 * saved M4A1 and AWP counts to at least 60 and 30, the defaults AmmoDisplayMy uses when nothing is
 * saved.
 */
using UnityEngine;

public class Replay : MonoBehaviour {

	// Use this for initialization
	void Start () {

		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
	
	void OnClick () {
		MyDefine.isFightStart = false;



		if(PlayerPrefs.GetInt("M4A1num",0)<60)
			PlayerPrefs.SetInt("M4A1num",60);
		if(PlayerPrefs.GetInt("AWPnum",0)<30)
			PlayerPrefs.SetInt("AWPnum",30);

		Application.LoadLevel(Application.loadedLevelName);
	}
}
