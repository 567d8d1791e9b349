/*
 * Turns on the zoom button's sprite when ShowNearButton is called.
 */
using UnityEngine;

public class MyAim : MonoBehaviour {

	public UISprite nearButton;	//zoom button

	public void ShowNearButton () {
		nearButton.enabled = true;
	}
}
