using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static, like Unity's: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets a fresh host and the example's level scene.
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		MyDefine.isStoped = false;
		MyDefine.isBuying = false;
	}

	// Builds the scene and runs its first frame, in which the key check stops Level and LeftControl.
	protected static void Load(int level, int map)
	{
		LevelScene.Start(level, map);
		Engine.Frame();
	}

	// Starts behind the key check: the scripts it stopped run again, with the score label, the
	// friends' born points and the enemy bar's camera and screen ratios that Level.Start sets past
	// it. Unless enemiesFire, the enemies' guns hit nothing, so that the player lives through long
	// waits.
	protected static Level Play(int level, int map, bool enemiesFire = false)
	{
		Load(level, map);
		Level theLevel = Level.theLevel;
		theLevel.enabled = true;
		Find<LeftControl>("LeftControl").enabled = true;
		Level.theScoreLabel = Find<UILabel>("Score");
		SetPrivate(theLevel, "leftFriendBornPos", GameObject.Find("left").transform.position);
		SetPrivate(theLevel, "rightFriendBornPos", GameObject.Find("right").transform.position);
		SetPrivate(theLevel, "theCamera", GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>());
		SetPrivate(theLevel, "screenWidthR", 800f / Screen.width);
		SetPrivate(theLevel, "screenHeightR", 480f / Screen.height);
		if (!enemiesFire)
			foreach (GameObject enemy in new[] { theLevel.enemyPerson[0], theLevel.tank, theLevel.plane })
				enemy.GetComponent<GunShooter>().layerMask = 0;
		return theLevel;
	}

	static void SetPrivate(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text(string label)
	{
		return Find<UILabel>(label).text;
	}

	protected static float Life()
	{
		return Find<UISlider>("LifeBar").sliderValue;
	}

	protected static void Wait(float seconds)
	{
		LevelScene.Wait(seconds);
	}

	protected static void Click(string name)
	{
		LevelScene.Click(name);
	}

	// One touch, delivered in the frame that this runs.
	protected static void Touch(int finger, float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
	{
		Input.touches = new[] { new Touch { fingerId = finger, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase } };
		Engine.Frame();
	}

	protected static GameObject Spawn(GameObject prefab, float x, float y, float z)
	{
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);
	}
}
