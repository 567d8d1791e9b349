/*
 * Closes the parent panel of this button and resumes play by restoring time scale 1 and clearing
 * the shared stopped flag.
 */
using UnityEngine;

public class BCancel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
	
	private void OnClick () {
		Destroy(gameObject.transform.parent.gameObject);

		Time.timeScale = 1;
		MyDefine.isStoped = false;
	}
}
