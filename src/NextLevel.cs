/*
 * Advances the level counter, clears the fight-start flag, raises the saved M4A1 and AWP counts to
 * at least 60 and 30, and reloads the current scene with the incremented level.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
	
	void OnClick () {
		MyDefine.nowLevel++;
		MyDefine.isFightStart = false;

		if(PlayerPrefs.GetInt("M4A1num",0)<60)
			PlayerPrefs.SetInt("M4A1num",60);
		if(PlayerPrefs.GetInt("AWPnum",0)<30)
			PlayerPrefs.SetInt("AWPnum",30);
		
		Application.LoadLevel(Application.loadedLevelName);
	}
}
