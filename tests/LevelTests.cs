/*
 * Each test starts a level with the GameTest helpers: Load keeps the key check in force, and Play
 * starts past it. The test then moves simulated time with Wait and acts on the game through
 * SendMessage, Click, or direct field and method calls. It checks the result through labels,
 * panels found by name, Level's counters and PlayerPrefs. A test that needs saved values sets them
 * before Play.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void KeyCheckRefusesTheLevel()
	{
		// With Load alone the key check holds, so even after 15 s there is no clock text, boat or
		// counted enemy.
		Load(1, 1);
		Wait(15);
		Assert.False(Level.theLevel.enabled);
		Assert.False(Find<LeftControl>("LeftControl").enabled);
		Assert.Equal("", Text("TimeLabel"));
		Assert.Null(GameObject.Find("Ship"));
		Assert.Equal(0, Level.theLevel.enemyNumTotalNow);
	}

	[Fact]
	public void TimeUpOffersReviveThenFailsWithTimeUp()
	{
		Play(1, 2);
		// 10.5 s in, the label reads 90; the further 90 s run the clock out, and the revive offer
		// pauses the game.
		Wait(10.5f);
		Assert.Equal("90", Text("TimeLabel"));
		Wait(90);
		Assert.NotNull(GameObject.Find("BeforeDiePanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(MyDefine.isStoped);
		// Declining the revive closes the offer and gives the fail title for a timeout.
		Click("No");
		Assert.Null(GameObject.Find("BeforeDiePanel"));
		Assert.Equal("Time Up", Text("Title"));
	}

	/// <summary>
	/// The rows are (map, level), but Play takes (level, map), so the second row is level 3 of map
	/// 1.
	/// </summary>
	[Theory]
	[InlineData(1, 1, true, false)]
	[InlineData(1, 3, true, true)]
	[InlineData(2, 1, false, true)]
	public void WaveOneByMapAndLevel(int map, int level, bool boat, bool plane)
	{
		Level theLevel = Play(level, map);
		Wait(0.1f);
		// Map 1 sends a boat with a crew of three, map 2 three foot soldiers.
		Assert.Equal(boat, GameObject.Find("Ship") != null);
		Assert.Equal(3, theLevel.enemyNumPersonNow);
		// The first tank arrives between 9.8 s and 10.2 s in; the plane is checked 2 s later.
		Wait(9.7f);
		Assert.Equal(0, theLevel.enemyNumTankNow);
		Wait(0.4f);
		Assert.Equal(1, theLevel.enemyNumTankNow);
		Wait(2);
		Assert.Equal(plane ? 1 : 0, theLevel.enemyNumPlaneNow);
		Assert.Equal(plane, GameObject.Find("Plane") != null);
	}

	[Fact]
	public void FriendsComeBySideAndAFallenOneFreesItsSide()
	{
		Play(11, 1);
		// No friend by 14.8 s, the first by 15.2 s, and a second 5 s after that.
		Wait(14.8f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("friend"));
		Wait(0.4f);
		Assert.Single(GameObject.FindGameObjectsWithTag("friend"));
		Wait(5);
		GameObject[] friends = GameObject.FindGameObjectsWithTag("friend");
		Assert.Equal(2, friends.Length);
		// The second one came on the left; while the right one stands, no new right one comes.
		friends[1].SendMessage("ApplyDamage", 1000f);
		Wait(10);
		Assert.Single(GameObject.FindGameObjectsWithTag("friend"));
		Wait(5);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("friend").Length);
		// They shoot the landed crew down.
		Assert.True(Level.scoreInThisLevel > 0);
	}

	[Fact]
	public void KillsScoreAndTheLastOneWinsTheLevel()
	{
		Level theLevel = Play(1, 1);
		// By 12.5 s the crew of three and the first tank are on the field, giving the four AEnemy
		// objects.
		Wait(12.5f);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("AEnemy");
		Assert.Equal(4, enemies.Length);
		// A second hit on the same dead soldier adds nothing: one kill, a score of 100, and two
		// soldiers left.
		enemies[0].SendMessage("ApplyDamagePlayer", 100f);
		enemies[0].SendMessage("ApplyDamagePlayer", 100f);
		Assert.Equal("100", Text("Score"));
		Assert.Equal(1, theLevel.usalKillNum);
		Assert.Equal(2, theLevel.enemyNumPersonNow);
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal(100, PlayerPrefs.GetInt("score1"));
		Assert.Equal(100, PlayerPrefs.GetInt("total1"));

		// Killing the rest (two soldiers and the tank) wins the level and unlocks level 2 of map 1
		// through blockIDMap1.
		foreach (GameObject enemy in enemies)
			enemy.SendMessage("ApplyDamagePlayer", 100f);
		Assert.Equal(2, PlayerPrefs.GetInt("blockIDMap1"));
		Wait(0.1f);
		Assert.NotNull(GameObject.Find("WinPanel"));
		Assert.Equal("3 X 100", Text("KillScore"));
		Assert.Equal("1 X 300", Text("tankScore"));
		// The panel's total is the level's saved score: 600 in play, time and life.
		int total = 600 + theLevel.secondsLeft * 10 + 500;
		Assert.Equal(total, PlayerPrefs.GetInt("score1"));
		Assert.Equal(total, PlayerPrefs.GetInt("total1"));
		Assert.Equal(total.ToString(), Text("TotalScore"));
		// Each second left turns into 10 points.
		Wait(8);
		Assert.Equal("0", Text("TimeLabel"));
		// The Score label leaves out the 500 for life and counts one second more than secondsLeft:
		// with 87 left it shows 1480.
		Assert.Equal((600 + (theLevel.secondsLeft + 1) * 10).ToString(), Text("Score"));

		// NextLevel builds a new Level for level 2 and refills the M4A1 stock to 60.
		Click("NextLevel");
		Assert.Equal(2, MyDefine.nowLevel);
		Assert.NotSame(theLevel, Level.theLevel);
		Assert.Null(GameObject.Find("WinPanel"));
		Assert.Equal(60, PlayerPrefs.GetInt("M4A1num"));
	}

	// A soldier at (0, 0, -20), 80 units in front of the camera, before the first wave and friends.
	[Fact]
	public void EnemyBarShowsTheOldLifeThenTheNewFollowsTheEnemyAndHides()
	{
		Level theLevel = Play(1, 1);
		GameObject soldier = Spawn(theLevel.enemyPerson[0], 0, 0, -20);
		UISprite foreground = Find<UISprite>("Foreground");
		UISprite background = Find<UISprite>("Background");
		Wait(0.1f);
		// Right after the hit the bar still shows full life at x 0. After the soldier moves to x
		// 8, it shows 40 of 100 left and slides right.
		soldier.SendMessage("ApplyDamagePlayer", 60f);
		Assert.True(foreground.enabled && background.enabled);
		Assert.Equal(1f, theLevel.enemyLifeBar.sliderValue);
		Assert.Equal(0f, theLevel.enemyLifeBar.transform.localPosition.x, 3);
		soldier.transform.position = new Vector3(8, 0, -20);
		Wait(0.2f);
		Assert.Equal(0.4f, theLevel.enemyLifeBar.sliderValue, 3);
		Assert.True(theLevel.enemyLifeBar.transform.localPosition.x > 0);
		Wait(0.4f);
		Assert.False(foreground.enabled || background.enabled);
		// A kill shows the bar, which hides as soon as the enemy is gone, well before 0.5 s.
		soldier.SendMessage("ApplyDamagePlayer", 60f);
		Assert.True(foreground.enabled);
		Wait(0.1f);
		Assert.False(foreground.enabled || background.enabled);
	}

	[Fact]
	public void AWinKeepsTheBestScoreAndTheUnlockedLevel()
	{
		// These saved values are above what this win earns, so they stay unchanged.
		PlayerPrefs.SetInt("score1", 5000);
		PlayerPrefs.SetInt("total1", 9000);
		PlayerPrefs.SetInt("blockIDMap1", 4);
		Play(1, 1);
		Wait(12.5f);
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("AEnemy"))
			enemy.SendMessage("ApplyDamagePlayer", 100f);
		Wait(0.1f);
		Assert.NotNull(GameObject.Find("WinPanel"));
		Assert.Equal(5000, PlayerPrefs.GetInt("score1"));
		Assert.Equal(9000, PlayerPrefs.GetInt("total1"));
		Assert.Equal(4, PlayerPrefs.GetInt("blockIDMap1"));
	}

	[Fact]
	public void MedkitHealsOnlyAHurtPlayer()
	{
		Level theLevel = Play(1, 1);
		// At full health a medkit click uses nothing. After 30 damage, one click heals to 100 and
		// leaves one medkit.
		theLevel.AddLifeNum(2);
		Assert.Equal("2", Text("AddNum"));
		Click("UseAddLife");
		Assert.Equal(2, PlayerPrefs.GetInt("Medicalnum"));
		GameObject.Find("Player").SendMessage("ApplyDamage", 30f);
		Assert.Equal(0.7f, Life(), 3);
		Click("UseAddLife");
		Assert.Equal(1f, Life());
		Assert.Equal(100f, Find<PlayerHealth>("Player").health);
		Assert.Equal("1", Text("AddNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("Medicalnum"));
	}

	[Fact]
	public void BuyPanelPausesAndBlocksPause()
	{
		Level theLevel = Play(1, 1);
		// With no life left the buy panel does not open. Once open, it pauses the game and stops
		// BStop from opening the pause panel.
		theLevel.lifeLeft = 0;
		theLevel.ShowBuyPanel();
		Assert.Null(GameObject.Find("BuyPanel"));
		theLevel.lifeLeft = 100;
		theLevel.ShowBuyPanel();
		Assert.Equal("Panel", GameObject.Find("BuyPanel").transform.parent.name);
		Assert.Equal(0, Time.timeScale);
		Assert.True(MyDefine.isBuying);
		Click("BStop");
		Assert.Null(GameObject.Find("StopPanel"));
	}

	[Fact]
	public void GameOverClearsTheEnemiesAndReplayRestarts()
	{
		Play(1, 2);
		Wait(0.1f);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("AEnemy").Length);
		// Death clears the three soldiers of map 2's first wave and shows Game Over with an ad.
		// Replay then refills the M4A1 stock from 10 to 60.
		GameObject.Find("Player").SendMessage("Die");
		Wait(0.1f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("AEnemy"));
		Assert.Equal("Game Over", Text("Title"));
		Assert.True(Find<MyAdManger>("Ad").isShow);

		PlayerPrefs.SetInt("M4A1num", 10);
		Click("Replay");
		Assert.Equal(1, MyDefine.nowLevel);
		Assert.Null(GameObject.Find("FailPanel"));
		Assert.Equal(60, PlayerPrefs.GetInt("M4A1num"));
	}

	[Fact]
	public void ReviveNeedsAFinishedAd()
	{
		Play(1, 1);
		GameObject player = GameObject.Find("Player");
		// Three 60-point hits bring up the revive offer, which pauses the game. A finished ad
		// revives the player at full health with the clock back at 100.
		player.SendMessage("ApplyDamage", 60f);
		player.SendMessage("ApplyDamage", 60f);
		player.SendMessage("ApplyDamage", 60f);
		Assert.Equal(0, Time.timeScale);
		Advertisement.result = ShowResult.Finished;
		Click("Yes");
		// One offer only, and it is gone.
		Assert.Null(GameObject.Find("BeforeDiePanel"));
		Assert.Equal(1f, Life());
		Assert.Equal(100f, Find<PlayerHealth>("Player").health);
		Wait(0.1f);
		Assert.Equal("100", Text("TimeLabel"));

		player.SendMessage("ApplyDamage", 200f);
		// After a failed ad there is no revive: the offer closes and the fail panel opens.
		Advertisement.result = ShowResult.Failed;
		Click("Yes");
		Assert.Null(GameObject.Find("BeforeDiePanel"));
		Assert.NotNull(GameObject.Find("FailPanel"));
	}

	[Fact]
	public void PauseByButtonOrBackKeyAndResume()
	{
		Play(1, 2);
		Wait(1);
		Click("BStop");
		// A second BStop click does not close the panel. While paused, the clock stands still for
		// 3 s.
		Click("BStop");
		Assert.NotNull(GameObject.Find("StopPanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(MyDefine.isStoped);
		Assert.True(Find<MyAdManger>("Ad").isShow1);
		string clock = Text("TimeLabel");
		Wait(3);
		Assert.Equal(clock, Text("TimeLabel"));
		Click("Cancel");
		Assert.Null(GameObject.Find("StopPanel"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(MyDefine.isStoped);

		// A single frame with Escape down pauses the game the same way as BStop.
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.NotNull(GameObject.Find("StopPanel"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void HeadshotMarkerShowsForOneAndAHalfSeconds()
	{
		Level theLevel = Play(1, 1);
		theLevel.AddScore(150);
		UISprite marker = Find<UISprite>("HeadShoot");
		Assert.True(marker.enabled);
		Assert.Equal(1, theLevel.headShootNum);
		Wait(1);
		// A second headshot 1 s after the first does not extend the marker: it is gone 1.6 s after
		// the first, while the count still reaches 2.
		theLevel.AddScore(150);
		Wait(0.6f);
		Assert.False(marker.enabled);
		Assert.Equal(2, theLevel.headShootNum);
	}
}
