/*
 * Toggles between the bomb weapon in slot 2 and the previously selected weapon on each click, as
 * long as the saved bomb count is above zero.
 */
using UnityEngine;

public class UseBomb : MonoBehaviour {

	// Use this for initialization
	void Start () {

		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
		gameObject.transform.FindChild("BombNum").GetComponent<UILabel>().text = PlayerPrefs.GetInt("bombnum",0)+string.Empty;
	}
	
	bool isUsingBomb = false;
	int oldGunID = -1;

	void OnClick () {

		if(PlayerPrefs.GetInt("bombnum",0) <=0)
			return;

		// If the player left slot 2 some other way, the toggle is reset so the next click switches
		// to the bomb again instead of back.
		if(PlayerWeapons.PW.selectedWeapon!=2){
			isUsingBomb = false;
		}

		if(!isUsingBomb){
			oldGunID = PlayerWeapons.PW.selectedWeapon;
			PlayerWeapons.PW.selectedWeapon = 2;
			PlayerWeapons.PW.SelectWeapon(2);
		}
		else{
			// oldGunID is the slot that was selected when the bomb was last chosen.
			PlayerWeapons.PW.selectedWeapon = oldGunID;
			PlayerWeapons.PW.SelectWeapon(oldGunID);
		}

		isUsingBomb = !isUsingBomb;
	
	}
}
