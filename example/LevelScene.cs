// The host's part for this project: it builds in code the level scene that Unity would load (art
// and sound are blank placeholders; prefabs are marked as assets), starts it, runs its frames and
// delivers NGUI's clicks.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class LevelScene
{
	/// <summary>
	/// These layer numbers are shared by the objects and masks below: enemy guns hit layers 0 and
	/// 8, and friend guns hit layer 9 only.
	/// </summary>
	const int PlayerLayer = 8;
	const int EnemyLayer = 9;
	const int FriendLayer = 10;

	/// <summary>
	/// The builder has to be registered under "Level" before loading, because Engine.Load looks
	/// builders up by scene name. The MyDefine values are set first so that the scripts the load
	/// wakes can read them.
	/// </summary>
	public static void Start(int level, int map)
	{
		Engine.scenes["Level"] = Build;
		MyDefine.nowLevel = level;
		MyDefine.mapID = map;
		Application.LoadLevel("Level");
	}

	public static void Wait(float seconds)
	{
		// One 1/30 s frame runs per step. For example, 1.5 s gives 45 frames, 0.01 s rounds 0.3 to
		// 0 and runs none, and a negative time also runs none. Game time advances by timeScale/30
		// per frame, so at timeScale 0 frames still run but Time.time stays put.
		for (int i = (int)System.Math.Round(seconds * 30); i > 0; i--)
			Engine.Frame();
	}

	// NGUI's OnClick on the object of that name, then the frame it was delivered in.
	public static void Click(string name)
	{
		GameObject button = GameObject.Find(name);
		// A missing object only logs, and no frame runs.
		if (button == null)
		{
			Debug.Log("nothing named " + name);
			return;
		}
		// DontRequireReceiver keeps an object without an OnClick method from logging an error.
		button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	public static string Status()
	{
		List<string> panels = new List<string>();
		// A panel counts only when a copy of it is in the scene. Engine.Prefab takes the panel
		// prefabs themselves out of the scene, so Find never sees them.
		foreach (string panel in new[] { "StopPanel", "BuyPanel", "BeforeDiePanel", "WinPanel", "FailPanel" })
			if (GameObject.Find(panel) != null)
				panels.Add(panel);
		// Invariant culture keeps decimals as 0.50 whatever the locale. Ammo is the clip label and
		// the total label run together with nothing between them. Every label, LifeBar and both
		// aim items must exist, or the lookups throw NullReferenceException.
		return string.Format(CultureInfo.InvariantCulture, "time {0} | {1} | score {2} | life {3:0.00} | enemies {4} | stopped {5} | timeScale {6} | ammo {7}{8} | aim {9:0.00} {10:0.00} | panels: {11}",
			Text("TimeLabel"), Text("LevelLabel"), Text("Score"), GameObject.Find("LifeBar").GetComponent<UISlider>().sliderValue,
			GameObject.FindGameObjectsWithTag("AEnemy").Length, MyDefine.isStoped, Time.timeScale, Text("ThisClipNum"), Text("TotalNum"),
			Axis("AimH"), Axis("AimV"), string.Join(" ", panels));
	}

	static string Text(string label)
	{
		return GameObject.Find(label).GetComponent<UILabel>().text;
	}

	static float Axis(string input)
	{
		return GameObject.Find(input).GetComponent<InputItem>().axis;
	}

	/// <summary>
	/// This runs while Engine.loading is set, so AddComponent wakes nothing here. Engine.Load wakes
	/// what is still in the scene afterwards, and anything passed to Engine.Prefab is left out of
	/// that.
	/// </summary>
	public static void Build()
	{
		GameObject player = Make("Player", null, 0, 0, 0, "Player");
		player.layer = PlayerLayer;
		Sphere(player, 1);
		player.AddComponent<PlayerHealth>();
		player.AddComponent<TakeOutEnd>();
		Make("theTarget", player.transform);
		// These are pairs of local x, y offsets: thenullTarget1 sits at (2, 0), 2 at (-2, 0), 3 at
		// (0, 2), 4 at (2, 2), 5 at (-2, 2) and 6 at (0, 3).
		float[] nearMiss = { 2, 0, -2, 0, 0, 2, 2, 2, -2, 2, 0, 3 };
		for (int i = 0; i < 6; i++)
			Make("thenullTarget" + (i + 1), player.transform, nearMiss[2 * i], nearMiss[2 * i + 1]);

		Make("Panel");
		Label("Score", null, "0");
		Label("ThisClipNum");
		Label("TotalNum");
		GameObject useBomb = Button<UseBomb>("UseBomb");
		UILabel bombNum = Label("BombNum", useBomb.transform);
		GameObject useAddLife = Button<UseAddLife>("UseAddLife");
		UILabel addNum = Label("AddNum", useAddLife.transform);
		Button<BStop>("BStop").GetComponent<BStop>().stopPanel = StopPanel();
		// Slots run M4A1, AWP, Bomb, with 30, 10 and 1 rounds per clip. The weapons are children
		// of the player, which the next line relies on.
		player.AddComponent<PlayerWeapons>().weapons = new[] { Weapon("M4A1", player, 30), Weapon("AWP", player, 10), Weapon("Bomb", player, 1) };
		// FindChild checks direct children only, so this finds the Bomb weapon made just above.
		Transform bomb = player.transform.FindChild("Bomb");
		bomb.GetComponent<AmmoDisplayMy>().bombLeftLabel = bombNum;
		// This builds the chain Bomb/AimObject/Bomb/Bomb under the weapon, with a
		// SkinnedMeshRenderer on the innermost object.
		Make("Bomb", Make("Bomb", Make("AimObject", bomb).transform).transform).AddComponent<SkinnedMeshRenderer>();

		GameObject left = Make("LeftControl");
		left.AddComponent<UISprite>().enabled = false;
		LeftControl leftControl = left.AddComponent<LeftControl>();
		leftControl.horizontal = Item("MoveH");
		leftControl.vetical = Item("MoveV");
		RightControl rightControl = Make("RightControl").AddComponent<RightControl>();
		rightControl.horizontal = Item("AimH");
		rightControl.vetical = Item("AimV");
		rightControl.fireButton = Make("Fire", null, 330, -170).transform;
		GameObject aim = Make("MyAim", null, 0, 0, 0, "MyAim");
		UISprite nearButton = Make("Near", aim.transform).AddComponent<UISprite>();
		nearButton.enabled = false;
		aim.AddComponent<MyAim>().nearButton = nearButton;

		GameObject decal = Make("BulletHole");
		decal.AddComponent<WallHole>();
		// The decal is taken out of the scene here. EffectsManager copies it by index, and 0 is
		// its only index.
		Make("Manager", null, 0, 0, 0, "Manager").AddComponent<EffectsManager>().decals = new[] { Engine.Prefab(decal) };
		Make("Ad", null, 0, 0, 0, "Ad").AddComponent<MyAdManger>();
		Make("MainCamera", null, 0, 1, -100, "MainCamera").AddComponent<Camera>();
		GameObject rock = Make("Rock", null, 0, 0, 6);
		Sphere(rock, 4);
		rock.AddComponent<UseEffects>();
		Make("ShipDes", null, 0, 0, -20, "shipdes");
		// FriendPerson compares its distance to these two points, at (-4, 0, -2) and (4, 0, -2),
		// to pick its side.
		GameObject friendBorn = Make("FriendBorn", null, 0, 0, 0, "friendbornpos");
		Make("left", friendBorn.transform, -4, 0, -2);
		Make("right", friendBorn.transform, 4, 0, -2);

		GameObject levelObject = Make("Level", null, 0, 0, 0, "Level");
		Sound(levelObject);
		Level level = levelObject.AddComponent<Level>();
		level.theTimeLabel = Label("TimeLabel");
		level.levelLabel = Label("LevelLabel");
		level.theSlider = Make("LifeBar").AddComponent<UISlider>();
		level.enemyLifeBar = Make("EnemyLifeBar").AddComponent<UISlider>();
		Make("Foreground", level.enemyLifeBar.transform).AddComponent<UISprite>();
		Make("Background", level.enemyLifeBar.transform).AddComponent<UISprite>();
		level.headShootSprite = Make("HeadShoot");
		level.headShootSprite.AddComponent<UISprite>().enabled = false;
		level.headShootSprite.AddComponent<headShoot>();
		level.failSound = Clip();
		level.winSound = Clip();
		level.headHitSound = Clip();
		level.theRandomSound = new[] { Clip(), Clip(), Clip(), Clip() };
		level.theInput = Item("Input");
		level.addLifeNumLabel = addNum;
		level.failPanel = FailPanel();
		level.winPanel = WinPanel();
		level.beforeDiePanel = BeforeDiePanel();
		level.buyPanel = Engine.Prefab(Make("BuyPanel"));

		GameObject soldier = Enemy("Soldier", 1, 100, 5, 0.5f, 30, 2);
		// The agent is added before the next line marks the soldier, so every copy has one.
		soldier.AddComponent<NavMeshAgent>();
		level.enemyPerson = new[] { Engine.Prefab(soldier) };
		// The ship's crew array holds the soldier prefab itself.
		level.ship = ShipPrefab(soldier);
		level.shipBornPos = new[] { Make("ShipBorn", null, 0, 0, -60, "shipbornpos").transform };
		// Enemy returns an unmarked object, so isTank here, and PlaneMy below, go in before
		// Engine.Prefab marks it. The field already holds that object.
		level.tank = Enemy("Tank", 2, 300, 30, 2, 40, 4);
		level.tank.GetComponent<GunShooter>().isTank = true;
		Engine.Prefab(level.tank);
		level.tankBornPosition = new[] { Make("TankBorn1", null, -10, 0, -40).transform, Make("TankBorn2", null, 10, 0, -40).transform };
		level.plane = Enemy("Plane", 3, 400, 10, 2, 30, 3);
		level.plane.AddComponent<PlaneMy>();
		Engine.Prefab(level.plane);
		level.planeBornPosition = new[] { Make("PlaneBorn", null, 0, 20, -50).transform };
		level.friend = FriendPrefab();
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z end up relative to the parent. The
	/// parent setter keeps the world position, and the assignment after it overrides that.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static UILabel Label(string name, Transform parent = null, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static GameObject Button<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UIButtonSound>();
		go.AddComponent<T>();
		return go;
	}

	static InputItem Item(string name)
	{
		return Make(name).AddComponent<InputItem>();
	}

	/// <summary>
	/// Each call makes a separate blank clip of 0.2 s.
	/// </summary>
	static AudioClip Clip()
	{
		return new AudioClip { name = "blank", length = 0.2f };
	}

	static void Sound(GameObject go)
	{
		go.AddComponent<AudioSource>().clip = Clip();
	}

	static void Sphere(GameObject go, float radius)
	{
		go.AddComponent<Collider>().radius = radius;
	}

	static GameObject Weapon(string name, GameObject player, int ammoPerClip)
	{
		GameObject weapon = Make(name, player.transform);
		weapon.AddComponent<GunScript>().ammoPerClip = ammoPerClip;
		weapon.AddComponent<AmmoDisplayMy>();
		Sound(weapon);
		return weapon;
	}

	// Not yet marked as a prefab, so that the caller can add to it.
	static GameObject Enemy(string name, int type, int score, int damage, float radius, int hitPercentage, float fireRate)
	{
		// The AEnemy tag is what Status counts and what FriendPerson targets.
		GameObject go = Make(name, null, 0, 0, 0, "AEnemy");
		go.layer = EnemyLayer;
		Sphere(go, radius);
		Sound(go);
		GunShooter gun = go.AddComponent<GunShooter>();
		// 1 | 1 << 8 is 257, the bits for layer 0 and the player layer.
		gun.layerMask = 1 | 1 << PlayerLayer;
		EnemyShoot shoot = go.AddComponent<EnemyShoot>();
		shoot.fire = gun;
		shoot.shootPos = Make("Muzzle", go.transform, 0, 1).transform;
		shoot.hitPercentage = hitPercentage;
		shoot.fireRate = fireRate;
		EenmyPerson person = go.AddComponent<EenmyPerson>();
		person.type = type;
		person.score = score;
		person.damage = damage;
		return go;
	}

	static GameObject ShipPrefab(GameObject soldier)
	{
		GameObject go = Make("Ship");
		go.AddComponent<NavMeshAgent>().speed = 5;
		Ship ship = go.AddComponent<Ship>();
		ship.enemyPerson = new[] { soldier };
		ship.box = Make("Box", go.transform, 0, 1);
		GameObject stand = Make("standPos", go.transform);
		// Seven stand points sit with x at -1 for odd i and 1 for even i, and z from -3 to 3: pos1
		// is at (-1, 1, -3), pos4 at (1, 1, 0) and pos7 at (-1, 1, 3).
		for (int i = 1; i <= 7; i++)
			Make("pos" + i, stand.transform, i % 2 == 0 ? 1 : -1, 1, i - 4);
		return Engine.Prefab(go);
	}

	static GameObject FriendPrefab()
	{
		GameObject go = Make("Friend", null, 0, 0, 0, "friend");
		go.layer = FriendLayer;
		Sound(go);
		FriendFire fire = go.AddComponent<FriendFire>();
		fire.firePos = Make("Muzzle", go.transform, 0, 1).transform;
		// 1 << 9 is 512, so friend shots hit the enemy layer only.
		fire.layerMask = 1 << EnemyLayer;
		go.AddComponent<FriendPerson>();
		return Engine.Prefab(go);
	}

	static GameObject StopPanel()
	{
		GameObject panel = Make("StopPanel");
		Button<BCancel>("Cancel", panel.transform);
		return Engine.Prefab(panel);
	}

	static GameObject WinPanel()
	{
		GameObject panel = Make("WinPanel");
		// Each of the seven score lines is a blank label carrying its own SetScores.
		foreach (string line in new[] { "HeadScore", "KillScore", "TimeScore", "LifeScore", "planeScore", "tankScore", "TotalScore" })
			Label(line, panel.transform).gameObject.AddComponent<SetScores>();
		Button<NextLevel>("NextLevel", panel.transform);
		Button<Replay>("Replay", panel.transform);
		return Engine.Prefab(panel);
	}

	static GameObject FailPanel()
	{
		GameObject panel = Make("FailPanel");
		Label("Title", panel.transform, "Game Over");
		Button<Replay>("Replay", panel.transform);
		return Engine.Prefab(panel);
	}

	static GameObject BeforeDiePanel()
	{
		GameObject panel = Make("BeforeDiePanel");
		panel.AddComponent<DieBeforePanel>();
		Make("Yes", panel.transform).AddComponent<BWatechYes>();
		Make("No", panel.transform).AddComponent<BWatchNo>();
		return Engine.Prefab(panel);
	}
}
