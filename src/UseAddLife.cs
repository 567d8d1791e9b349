/*
 * Shows the saved Medicalnum count on its AddNum child at start and passes each click to
 * Level.theLevel.UseAddLife; this label is not refreshed here after a click.
 */
using UnityEngine;

public class UseAddLife : MonoBehaviour {

	// Use this for initialization
	void Start () {
		

		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
		gameObject.transform.FindChild("AddNum").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Medicalnum",0)+string.Empty;

	
	}
	
	void OnClick () {
		Level.theLevel.UseAddLife();
	}
}
