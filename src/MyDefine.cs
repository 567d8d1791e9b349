/*
 * Holds game-wide state in static fields that scripts read and write across scene loads: the
 * paused and buying flags, volume, current level and map, and a per-weapon equipped flag. Init
 * resets the pause, menu-movement, map-block, fight-start and back-to-welcome flags and leaves
 * level, volume and the other fields alone. InitEquip sets every weapon's equipped flag back to
 * true.
 */
using UnityEngine;

public static class MyDefine {

	public static bool isStoped;
	public static int panelID;
	public static bool sceneMusicOn;
	public static float volumn = 1.0f;
	public static bool menuPanelIsMoving;
	public static int nowLevel = 5;
	public static bool isBack;
	public static bool isBackToWelcome;

	public static int mapID = 2;

	public static bool isBuying;
	public static bool isFightStart;
	public static bool isMapBlocksShowed = false;


	//weapon is equipped
	public static bool AS50equipped = true;
	public static bool AW50equipped = true;
	public static bool AWPequipped = true;
	public static bool Bazookaequipped = true;
	public static bool M4A1equipped = true;
	public static bool M134equipped = true;
	public static bool MP7A1equipped = true;
	

	public static bool anice = true;

	public static string cake1 = "cake1";
	public static string cake2 = "cake2";

	public static void Init(){

		isStoped = false;
		menuPanelIsMoving = false;
		isMapBlocksShowed = false;

		isFightStart = false;

		isBackToWelcome = false;
	}

	public static void InitEquip(){
		AS50equipped = true;
		AW50equipped = true;
		AWPequipped = true;
		Bazookaequipped = true;
		M4A1equipped = true;
		M134equipped = true;
		MP7A1equipped = true;
	}

}
