/*
 * Tracks two guide halves, each cleared by its own call. DeleteLeft and DeleteRight destroy that
 * side's background and label children when they exist and set that side's flag. Once both flags
 * are set, the next Update marks guideOk on the object tagged Level, stores showGuide as 0 in
 * PlayerPrefs and destroys the guide.
 */
using UnityEngine;

public class Guide : MonoBehaviour {

	bool leftOk = false;
	bool rightOk = false;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(leftOk && rightOk){
			GameObject.FindGameObjectWithTag("Level").GetComponent<Level>().guideOk = true;
			PlayerPrefs.SetInt("showGuide",0);
			Destroy(gameObject);
		}
	}

	public void DeleteLeft(){
		if(gameObject.transform.FindChild("leftBackGround")!=null)
			Destroy(gameObject.transform.FindChild("leftBackGround").gameObject);
		if(gameObject.transform.FindChild("LabelLeft")!=null)
			Destroy (gameObject.transform.FindChild("LabelLeft").gameObject);

		leftOk = true;
	}

	public void DeleteRight(){
		if(gameObject.transform.FindChild("rightBackGround")!=null)
			Destroy(gameObject.transform.FindChild("rightBackGround").gameObject);
		if(gameObject.transform.FindChild("LabelRight")!=null)
			Destroy (gameObject.transform.FindChild("LabelRight").gameObject);

		rightOk = true;
	}
}
