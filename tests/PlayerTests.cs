/*
 * These tests cover the player's weapons and touch controls on level 1 of map 1. They use Load
 * where only the weapon setup matters and Play where the sticks must run, then drive the game with
 * clicks, touches or direct calls. Results are read from labels, InputItem axes and sprite flags.
 * Touch sends one touch in its own frame, so each of a finger's phases takes a frame.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void AmmoShowsTheChosenWeaponsLoadedAndSpareRounds()
	{
		Load(1, 1);
		Wait(0.1f);
		Assert.Equal("30", Text("ThisClipNum"));
		Assert.Equal("/30", Text("TotalNum"));
		// A stock of 30 with 10 a clip loads 10 and keeps 20; a stock under a clip loads all.
		Assert.Equal(10, Find<GunScript>("AWP").ammoLeft);
		Assert.Equal(20, Find<GunScript>("AWP").clips);
		Assert.Equal(0, Find<GunScript>("Bomb").ammoLeft);
		// The bomb model stays hidden while no bomb is loaded.
		Assert.False(GameObject.Find("Bomb").transform.FindChild("AimObject").FindChild("Bomb").FindChild("Bomb").GetComponent<SkinnedMeshRenderer>().enabled);
	}

	[Fact]
	public void BombButtonTogglesBetweenTheBombAndTheGun()
	{
		Load(1, 1);
		Wait(0.1f);
		// With no bombs stocked the button keeps weapon 0. With two it switches to weapon 2 (0
		// rounds, 2 bombs), and a further click goes back to the gun.
		Click("UseBomb");
		Assert.Equal(0, PlayerWeapons.PW.selectedWeapon);
		PlayerPrefs.SetInt("bombnum", 2);
		Click("UseBomb");
		Assert.Equal(2, PlayerWeapons.PW.selectedWeapon);
		Assert.Equal("0", Text("ThisClipNum"));
		Assert.Equal("2", Text("BombNum"));
		Click("UseBomb");
		Assert.Equal(0, PlayerWeapons.PW.selectedWeapon);
		Assert.Equal("30", Text("ThisClipNum"));
	}

	[Fact]
	public void TakeOutEndShowsTheNearButton()
	{
		Load(1, 1);
		Find<TakeOutEnd>("Player").TakeOutEndFunction();
		Assert.True(Find<UISprite>("Near").enabled);
	}

	[Fact]
	public void LeftStickFollowsItsFingerAndLetsGoAnywhere()
	{
		Play(1, 1).guideOk = false;
		InputItem h = Find<InputItem>("MoveH");
		InputItem v = Find<InputItem>("MoveV");
		UISprite stick = Find<UISprite>("LeftControl");
		// A touch starting at x 500 is outside the left stick's area; one at x 100 takes the
		// stick.
		Touch(1, 500, 100, TouchPhase.Began);
		Assert.False(stick.enabled);
		Touch(1, 100, 100, TouchPhase.Began);
		Assert.True(stick.enabled);
		// 50 units right is clamped to 48, times the sensitivity 0.1.
		Touch(1, 150, 120, TouchPhase.Moved);
		Assert.Equal(4.8f, h.axis, 3);
		Assert.Equal(2f, v.axis, 3);
		// The finger can end far from the stick and still release it, zeroing both axes; a new
		// finger then takes the stick again.
		Touch(1, 600, 120, TouchPhase.Moved);
		Touch(1, 600, 120, TouchPhase.Ended);
		Assert.Equal(0, h.axis);
		Assert.Equal(0, v.axis);
		Assert.False(stick.enabled);
		Touch(2, 50, 60, TouchPhase.Began);
		Assert.True(stick.enabled);
	}

	[Fact]
	public void RightStickAimsByFingerMovementOutsideTheFireButton()
	{
		Play(1, 1).guideOk = false;
		InputItem h = Find<InputItem>("AimH");
		InputItem v = Find<InputItem>("AimV");
		// A finger starting on the fire button at (730, 70) does not aim. Elsewhere, a move of
		// (50, 30) gives 2 and 0.45, which is 0.04 per pixel across and 0.015 up.
		Touch(1, 730, 70, TouchPhase.Began);
		Touch(1, 740, 90, TouchPhase.Moved, 10, 20);
		Assert.Equal(0, h.axis);
		Touch(2, 600, 200, TouchPhase.Began);
		Touch(2, 650, 230, TouchPhase.Moved, 50, 30);
		Assert.Equal(2f, h.axis, 3);
		Assert.Equal(0.45f, v.axis, 3);
		// A Stationary frame sets the aim back to 0.
		Touch(2, 650, 230, TouchPhase.Stationary);
		Assert.Equal(0, h.axis);
		Touch(2, 650, 230, TouchPhase.Ended);
		// While aiming, only touches left of x 720 take the stick.
		Find<RightControl>("RightControl").isAiming = true;
		Touch(3, 750, 200, TouchPhase.Began);
		Touch(3, 760, 210, TouchPhase.Moved, 10, 10);
		Assert.Equal(0, h.axis);
	}

	[Fact]
	public void GuideEndsWhenBothSticksHaveBeenUsed()
	{
		Load(1, 1);
		Level.theLevel.guideOk = false;
		GameObject guide = new GameObject("Guide");
		foreach (string part in new[] { "leftBackGround", "LabelLeft", "rightBackGround", "LabelRight" })
			new GameObject(part).transform.parent = guide.transform;
		Guide theGuide = guide.AddComponent<Guide>();
		// Clearing the left part alone leaves the guide running. Once the right part is cleared,
		// the next frame sets guideOk, saves showGuide as 0 and destroys the guide; the repeated
		// DeleteRight changes nothing.
		theGuide.DeleteLeft();
		Engine.Frame();
		Assert.Null(guide.transform.FindChild("LabelLeft"));
		Assert.False(Level.theLevel.guideOk);
		theGuide.DeleteRight();
		theGuide.DeleteRight();
		Engine.Frame();
		Assert.True(Level.theLevel.guideOk);
		Assert.Equal(0, PlayerPrefs.GetInt("showGuide", 1));
		Assert.True(guide == null);
	}
}
