/*
 * Turns a touch in the lower left of the screen into a virtual joystick that drives two InputItem
 * axes. Update ignores input while the game is stopped. With no active touch, it claims the first
 * beginning touch in the left 40% of the width and below the top sixth, moves the knob sprite
 * there and remembers that point. While the touch is claimed, moves of that finger set the knob's
 * offset, clamped to 48 units per axis, and scale it by the sensitivity into the axes. When that
 * finger ends or is cancelled, the knob is hidden and both axes are zeroed.
 */
using UnityEngine;

public class LeftControl : MonoBehaviour {
	public InputItem horizontal;
	public InputItem vetical;

	private float scaleH;
	private float scaleV;


	private Vector3 tempPos;
	private Vector3 pos;

	private int screenWidth;

	private int count;
	private int fingerID;
	private bool beginTouch;
	private Touch theTouch;

	private Transform theLeftButtonTransfrom;
	private UISprite theButtonSprite;

	private float top;

	private Vector3 beginNguiPos = Vector3.zero;

	private int buttonMaxOffset = 48;

	private float sliderValue;

	private float offsetTotal;

	private int nowLevel;
	private bool showGuide;

	private float sensitivetyH = 0.1f;
	private float sensitivetyV = 0.1f;

	private bool cakeNotOk;

	//sensitivety:800*480
	void Start () {
		// The saved LValue slider maps piecewise to sensitivity, with 0.5 giving the base 0.1. A
		// value of 1 gives 0.1+0.5*0.2 = 0.2 and 0 gives 0.1-0.5*0.1 = 0.05; values within 0.01 of
		// 0.5 keep 0.1. Both axes share the result, and if anice is false both are 0.
		if (MyDefine.anice) {
			sliderValue = PlayerPrefs.GetFloat("LValue",0.5f);
			if(sliderValue-0.5f > 0.01f){
				sensitivetyH = 0.1f+(sliderValue-0.5f)*0.2f;
			}else if(sliderValue-0.5f <-0.01f){
				sensitivetyH = 0.1f-(0.5f-sliderValue)*0.1f;
			}
			sensitivetyV = sensitivetyH;
		}
		else{
			sensitivetyV = 0;
			sensitivetyH = 0;
		}
		theLeftButtonTransfrom = GameObject.Find("LeftControl").transform;
		theButtonSprite = theLeftButtonTransfrom.GetComponent<UISprite>();

		// The scales map screen pixels to an 800 by 480 layout; on a 1600-pixel-wide screen scaleH
		// is 0.5.
		scaleH = 800f/Screen.width;
		scaleV = 480f/Screen.height;
		screenWidth = (int)(Screen.width*0.4f);

		top = Screen.height*0.83333f;

		nowLevel = MyDefine.nowLevel;
		if(nowLevel==1 && PlayerPrefs.GetInt("showGuide",1)==1){
			showGuide = false;
		}

		char[] temp = MyDefine.cake2.ToCharArray();
		if ((temp[14] - temp[13]) != 1 || temp[13]  != '7' || temp[32] != '3' || (temp[12]-temp[11]) != 2)
						Debug.Log ("left control error");
	}
	
	// Update is called once per frame
	void Update () {



		if (cakeNotOk)
			return;


		if(MyDefine.isStoped)
			return;
		count = Input.touchCount;
		if (!beginTouch){ //not the first right touch
			//keep checking to chage not begin
			for(int i = 0;i<count;i++){
				theTouch = Input.touches[i];
				pos = theTouch.position;

				if( pos.x<screenWidth && pos.y <top ){
					if(theTouch.phase == TouchPhase.Began){
						//the button is here
						beginTouch = true;
						fingerID = theTouch.fingerId;
						
						// Converts the touch to layout coordinates centred on the origin: on a
						// 1600x960 screen, a touch at (400, 240) becomes (-200, -120).
						pos.y = -240+pos.y*scaleV;
						pos.x = -400+pos.x*scaleH;
						pos.z = theLeftButtonTransfrom.position.z;
						theLeftButtonTransfrom.localPosition = pos;
						theButtonSprite.enabled = true;

						beginNguiPos = pos;

					}
				}

			}
		}
		else{
			for(int i = 0; i<count;i++){
				theTouch = Input.touches[i];
				pos = theTouch.position;
				
				// The owning finger is followed wherever it is, as in RightControl.
				if(theTouch.fingerId == fingerID){
					if(theTouch.phase == TouchPhase.Moved ){
						// The offset is measured from the touch-down point rather than the last
						// frame, so a finger held still keeps the axes at their last values.
						offH = -400+pos.x*scaleH - beginNguiPos.x;
						if(offH>buttonMaxOffset){
							offH = buttonMaxOffset;
						}else if(offH < -buttonMaxOffset){
							offH = -buttonMaxOffset;
						}
						offV = -240+pos.y*scaleV - beginNguiPos.y;
						if(offV>buttonMaxOffset){
							offV = buttonMaxOffset;
						}else if(offV < -buttonMaxOffset){
							offV = -buttonMaxOffset;
						}

						if(showGuide){
							offsetTotal+=Mathf.Abs(offH);
							offsetTotal+=Mathf.Abs(offV);
							// offsetTotal adds the absolute offsets on each move; above 30*60 =
							// 1800 layout units the left guide half is removed and tracking stops.
							if(offsetTotal>30*60){
								GameObject.FindGameObjectWithTag("Guide").GetComponent<Guide>().DeleteLeft();
								showGuide = false;
							}
						}

						theLeftButtonTransfrom.localPosition = beginNguiPos + new Vector3(offH, offV, 0);

						horizontal.axis = offH*sensitivetyH;
						vetical.axis = offV*sensitivetyV;
						
					}
					if(theTouch.phase == TouchPhase.Ended || theTouch.phase == TouchPhase.Canceled){
						beginTouch = false;
						theButtonSprite.enabled = false;
						horizontal.axis = 0;
						vetical.axis = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// offH and offV hold the clamped offsets in layout units. Each axis value is that offset times
	/// its sensitivity, so a full 48 at 0.1 gives 4.8.
	/// </summary>
	private float offH;
	private float offV;
}
