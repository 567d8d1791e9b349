/*
 * Loads a weapon's saved ammo count from PlayerPrefs into its GunScript at start, splitting it
 * into a loaded clip and a reserve, and mirrors those counts onto NGUI labels while the weapon is
 * selected. Start finds the labels and the GunScript, then calls SetBulletNum, which ends by
 * calling UpdateAmmo. SelectWeapon and DeselectWeapon toggle the display flag that UpdateAmmo and
 * UpdateClips check, so label text changes only while the weapon is shown. For the object named
 * Bomb, UpdateAmmo also shows the saved bomb count and hides the bomb mesh once loaded and reserve
 * ammo are both zero.
 */
using UnityEngine;


public class AmmoDisplayMy : MonoBehaviour {
	
	GunScript gunScript;
	bool display = false;
	UILabel ammo;
	UILabel clip;
	
	bool isBomb;
	public UILabel bombLeftLabel;
	
	// Use this for initialization
	void Start () {
		// The labels are found by scene-wide object name, so every weapon carrying this component
		// writes to the same two labels.
		ammo = GameObject.Find ("ThisClipNum").GetComponent<UILabel>();
		clip = GameObject.Find ("TotalNum").GetComponent<UILabel>();
		gunScript = this.gameObject.GetComponent<GunScript>();
		this.gameObject.GetComponent<AudioSource>().volume = MyDefine.volumn;
		
		if(this.gameObject.name=="Bomb"){
			isBomb = true;
		}
		
		SetBulletNum();
	}
	
	/// <summary>
	/// The Elite gets a fixed 20 loaded and 800 in reserve. Other weapons read their stored count
	/// by a key chosen from the object name and set nameBulletNum and nendToCount on the GunScript.
	/// A name not listed leaves num at 0, so that weapon starts empty.
	/// </summary>
	void  SetBulletNum (){
		if(this.gameObject.name=="Elite"){
			gunScript.clips = 800;
			gunScript.ammoLeft = 20;
		}
		else{
			int num = 0;
			if(this.gameObject.name =="AW50"){
				num = PlayerPrefs.GetInt("AW50num",0);
				gunScript.nameBulletNum = "AW50num";
				gunScript.nendToCount = true;
			}
			else if(this.gameObject.name =="AS50"){
				num = PlayerPrefs.GetInt("AS50num",0);
				gunScript.nameBulletNum = "AS50num";
				gunScript.nendToCount = true;
			}
			else if(this.gameObject.name =="Bomb"){
				num = PlayerPrefs.GetInt("bombnum",0);
				gunScript.nameBulletNum = "bombnum";
				gunScript.nendToCount = true;
			}
			else if(this.gameObject.name =="M134"){
				num = PlayerPrefs.GetInt("M134num",0);
				gunScript.nameBulletNum = "M134num";
				gunScript.nendToCount = true;
			}
			else if(this.gameObject.name =="Dmp7a1"){
				num = PlayerPrefs.GetInt("MP7A1num",0);
				gunScript.nameBulletNum = "MP7A1num";
				gunScript.nendToCount = true;
			}
			else if(this.gameObject.name =="Bazooka"){
				num = PlayerPrefs.GetInt("Bazookanum",0);
				gunScript.nameBulletNum = "Bazookanum";
				gunScript.nendToCount = true;
			}
			else if(this.gameObject.name =="M4A1"){
				// M4A1 and AWP default to 60 and 30 when no count is saved; the other keys default
				// to 0.
				num = PlayerPrefs.GetInt("M4A1num",60);
				gunScript.nameBulletNum = "M4A1num";
				gunScript.nendToCount = true;
			}
			else if(this.gameObject.name =="AWP"){
				num = PlayerPrefs.GetInt("AWPnum",30);
				gunScript.nameBulletNum = "AWPnum";
				gunScript.nendToCount = true;
			}
			int needNum = gunScript.ammoPerClip;
			
			// Fills one clip first and puts the rest in reserve. With ammoPerClip 30 and a saved
			// 75, ammoLeft is 30 and clips is 45; with a saved 20, ammoLeft is 20 and clips is 0.
			if(num >=needNum){
				gunScript.ammoLeft = needNum;
				gunScript.clips = num -needNum;
			}
			else{
				gunScript.ammoLeft = num;
				gunScript.clips = 0;
			}
		}
		UpdateAmmo();
	}
	
	void  SelectWeapon (){
		display = true;
	}
	
	void  DeselectWeapon (){
		display = false;
		if (ammo != null && clip != null) {
			ammo.text = string.Empty;
			clip.text = string.Empty;
		}
	}
	
	void  UpdateAmmo (){
		if (display && ammo != null)
			ammo.text = gunScript.ammoLeft + string.Empty;
		if(isBomb){
			if(bombLeftLabel != null){
				bombLeftLabel.text = PlayerPrefs.GetInt("bombnum",0) + string.Empty;
			}else{
				Debug.Log("bomb left label is null");
			}
			
			// The bomb model is hidden only when nothing is loaded and nothing is left in reserve.
			if(gunScript.ammoLeft ==0 && gunScript.clips ==0){
				this.gameObject.transform.FindChild("AimObject").FindChild("Bomb").FindChild("Bomb").GetComponent<SkinnedMeshRenderer>().enabled = false;
			}
		}
		
	}
	
	void  UpdateClips (){
		if (display && clip != null)
			clip.text = "/" + gunScript.clips;
	}
	
	/// <summary>
	/// Adds n to the reserve count and refreshes the reserve label; the loaded count is not
	/// touched.
	/// </summary>
	public void  AddClips (int n){
		gunScript.clips += n;
		UpdateClips ();
	}
	
	public int  GetClips (){
		return gunScript.clips;
	}
	
}
