/*
 * Turns a drag on the right side of the screen into look input on two InputItem axes. With no
 * active touch, Update claims a beginning touch right of 40% of the width that lands outside the
 * fire button's rectangle; while aiming, the touch must also be left of a limit derived from
 * nearToFarNguiPos. While the touch is claimed, each move of that finger sets the axes to its
 * per-frame pixel delta times the sensitivity. A stationary finger zeroes the axes, and lift or
 * cancel zeroes them and frees the claim. SetSensitivety scales from the values fixed at Start,
 * and BackSensitivety restores those values.
 */
using UnityEngine;

public class RightControl : MonoBehaviour {
	private float scaleH;
	private float scaleV;

	public InputItem horizontal;
	public InputItem vetical;
	
	private Vector3 tempPos;
	private Vector3 pos = Vector3.zero;
	
	private int screenWidth;


	private int count;
	private int fingerID;
	private bool beginTouch;
	private Touch theTouch;
	private Vector2 deltaP;

	private float offsetTotal;

	private int nowLevel;
	private bool showGuide;


	private float sensitivetyH = 0.04f;
	private float sensitivetyV = 0.015f;

	private float sliderValue = 0.5f;

	public bool isAiming;

	private float oldSensitiveyH;
	private float oldSensitiveyV;

	private int nearToFarNguiPos = 320;

	public Transform fireButton;
	private int fireButtonWidth = 49;


	private int ftop;
	private int fbottom;
	private int fleft;
	private int fright;


	void Start () {

		// Hides the banner on every object tagged Ad when this control starts.
		GameObject[] ads = GameObject.FindGameObjectsWithTag("Ad");
		for(int i =0;i<ads.Length;i++){
			ads[i].GetComponent<MyAdManger>().ShowBanner(false);
		}
		// RValue maps like LeftControl's slider but with separate bases per axis. At 1, H is
		// 0.04+0.5*0.08 = 0.08 and V is 0.015+0.5*0.03 = 0.03; at 0, they are 0.02 and 0.0075.
		sliderValue = PlayerPrefs.GetFloat("RValue",0.5f);
		if(sliderValue-0.5f > 0.01f){
			sensitivetyH = 0.04f+(sliderValue-0.5f)*0.08f;
			sensitivetyV = 0.015f+(sliderValue-0.5f)*0.03f;
		}else if(sliderValue-0.5f <-0.01f){
			sensitivetyH = 0.04f-(0.5f-sliderValue)*0.04f;
			sensitivetyV = 0.015f-(0.5f-sliderValue)*0.015f;
		}



		scaleH = 800f/Screen.width;
		scaleV = 480f/Screen.height;
		screenWidth = (int)(Screen.width*0.4f);

		nowLevel = MyDefine.nowLevel;
		if(nowLevel==1 && PlayerPrefs.GetInt("showGuide",1)==1){
			showGuide = false;
		}

		// Converts the layout x of 320 to a screen x: with scaleH 0.5, (320+400)/0.5 gives 1440
		// pixels.
		nearToFarNguiPos = (int)((nearToFarNguiPos + 400)/scaleH);

		// These are taken after the slider mapping, because SetSensitivety and BackSensitivety
		// work from them.
		oldSensitiveyH = sensitivetyH;
		oldSensitiveyV = sensitivetyV;


		// The fire button's rectangle, 49 layout units either side of its local position, is
		// converted back to screen pixels with the inverse of the layout mapping, so raw touch
		// positions can be compared against it directly.
		ftop = (int)((fireButton.localPosition.y + fireButtonWidth + 240)/scaleV);
		fbottom = (int)((fireButton.localPosition.y - fireButtonWidth + 240)/scaleV);
		fleft =(int)((fireButton.localPosition.x -fireButtonWidth +400)/scaleH);
		fright = (int)((fireButton.localPosition.x + fireButtonWidth + 400)/scaleH);
	}

	/// <summary>
	/// times multiplies the saved base values, so repeated calls do not compound; for example, 0.5
	/// with a base H of 0.04 gives 0.02.
	/// </summary>
	public void SetSensitivety(float times){
		sensitivetyH = oldSensitiveyH * times;
		sensitivetyV = oldSensitiveyV * times;
	}

	public void BackSensitivety(){
		sensitivetyH = oldSensitiveyH;
		sensitivetyV = oldSensitiveyV;
	}
	
	// Update is called once per frame
	void Update () {
		if(MyDefine.isStoped)
			return;
		count = Input.touchCount;
		if (!beginTouch){ //not the first right touch
			//keep checking to chage not begin
			for(int i = 0;i<count;i++){
				theTouch = Input.touches[i];
				pos = theTouch.position;
				if(pos.x>screenWidth){
					if(theTouch.phase == TouchPhase.Began){
						if(pos.x > fright || pos.x < fleft || pos.y > ftop || pos.y<fbottom){
							if(isAiming){
								if(pos.x < nearToFarNguiPos){
									//the button is here
									beginTouch = true;
									fingerID = theTouch.fingerId;
								}
							}
							else{
								//the button is here
								beginTouch = true;
								fingerID = theTouch.fingerId;
							}
						}
					}
				}
			}
		}
		else{
			for(int i = 0; i<count;i++){
				theTouch = Input.touches[i];
				if(theTouch.fingerId == fingerID){
					if(theTouch.phase == TouchPhase.Moved ){
						deltaP = theTouch.deltaPosition;
						// deltaPosition makes the input relative to the last frame, unlike
						// LeftControl's offset from the touch-down point.
						horizontal.axis = deltaP.x*sensitivetyH;
						vetical.axis = deltaP.y*sensitivetyV;

						if(showGuide){
							offsetTotal+=Mathf.Abs(horizontal.axis);
							offsetTotal+=Mathf.Abs(vetical.axis);
							if(offsetTotal>5.5f){
								GameObject.FindGameObjectWithTag("Guide").GetComponent<Guide>().DeleteRight();
								showGuide = false;
							}
						}
						
					}
					if(theTouch.phase == TouchPhase.Ended || theTouch.phase == TouchPhase.Canceled){
						beginTouch = false;
						horizontal.axis = 0;
						vetical.axis = 0;
					}

					if(theTouch.phase == TouchPhase.Stationary){
						horizontal.axis = 0;
						vetical.axis = 0;
					}
				}
			}
		}
	}


}
