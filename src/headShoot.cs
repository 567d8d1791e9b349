/*
 * OneShow shows this object's UISprite, which hides again after 1.5 seconds. Calls made while it
 * is already shown are ignored and don't extend the time.
 */
using UnityEngine;

public class headShoot : MonoBehaviour {
	
	
	float theTime = 0;
	
	private bool isShow = false;
	
	private float oneShowTime = 1.5f;
	
	
	public void OneShow()
	{
		if(isShow)
		{
			return;
		}
		
		isShow = true;
		gameObject.GetComponent<UISprite>().enabled =true;
	}
	
	
	void Start () {
	
	}
	
	
	void Update () {
		if(isShow)
		{
			theTime += Time.deltaTime;
			
			if(theTime > oneShowTime)
			{
				isShow = false;
				theTime = 0;
				gameObject.GetComponent<UISprite>().enabled = false;
			}
		}
	}
}
