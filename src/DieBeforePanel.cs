/*
 * Freezes time and marks the game stopped while this object is enabled, and undoes both when it is
 * disabled.
 */
using UnityEngine;

public class DieBeforePanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		Time.timeScale = 0;
		MyDefine.isStoped = true;
	}

	void OnDisable(){
		Time.timeScale = 1;
		MyDefine.isStoped = false;
	}
}
