using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	[Fact]
	public void SoldiersFireAtThePlayer()
	{
		Play(1, 2, true);
		Wait(8);
		Assert.True(Life() < 1);
	}

	// A quiet field with no waves, and a soldier or a tank at (0, 0, -20) whose trigger the test pulls.
	static GameObject Gunner(bool tank)
	{
		Level theLevel = Play(1, 1, true);
		theLevel.guideOk = false;
		GameObject gunner = Spawn(tank ? theLevel.tank : theLevel.enemyPerson[0], 0, 0, -20);
		gunner.GetComponent<EenmyPerson>().enabled = false;
		return gunner;
	}

	[Fact]
	public void EnemyShotsRollToHitAndAimAtWhereThePlayerWas()
	{
		EnemyShoot shoot = Gunner(false).GetComponent<EnemyShoot>();
		shoot.SetDamage(5);
		shoot.fireRate = 0;
		shoot.hitPercentage = 0;
		Wait(0.1f);
		PlayerHealth player = Find<PlayerHealth>("Player");
		// Back on the player from an ally, the roll counts again. A missed roll aims at a near-miss
		// point and ends in the rock behind the player.
		Transform ally = new GameObject("Ally").transform;
		ally.parent = new GameObject("Friend").transform;
		shoot.ChangeShootTarget(ally);
		shoot.ChangeShootTarget(null);
		shoot.Attack(true);
		Assert.Equal(100f, player.health);
		Assert.NotNull(GameObject.Find("BulletHole"));
		shoot.hitPercentage = 100;
		shoot.Attack(true);
		Assert.Equal(95f, player.health);
		player.transform.position = new Vector3(10, 0, 0);
		shoot.Attack(true);
		Assert.Equal(95f, player.health);
		Wait(2.5f);
		shoot.Attack(true);
		Assert.Equal(90f, player.health);
	}

	[Fact]
	public void TankShellsSplashThePlayerAndNearFriendsWithFalloff()
	{
		GunShooter gun = Gunner(true).GetComponent<GunShooter>();
		FriendPerson near = Spawn(Level.theLevel.friend, 4, 0, -2).GetComponent<FriendPerson>();
		FriendPerson far = Spawn(Level.theLevel.friend, -8, 0, 0).GetComponent<FriendPerson>();
		Wait(0.1f);
		// The shell bursts on the player's collider, 1 unit from its target: (1 - 1/4) x 40.
		gun.Fire(true, 0, 40, 0, null, new Vector3(0, 0, 1), new Vector3(0, 0, -20));
		Assert.Equal(0.7f, Life(), 3);
		// A friend sqrt(17) units away takes (1 - sqrt(17)/5) x 40 x 2.
		Assert.Equal(100 - (1 - System.Math.Sqrt(17) / 5) * 80, near.life, 3);
		Assert.Equal(100f, far.life);
		// A shell into the rock, 7.2 units from the player, hurts no one and leaves no hole.
		gun.Fire(true, 0, 40, 0, null, new Vector3(-1, 0, 0), new Vector3(20, 0, 6));
		Assert.Equal(0.7f, Life(), 3);
		Assert.Null(GameObject.Find("BulletHole"));
	}

	[Fact]
	public void ShotsLeaveBulletHolesForFourSecondsAndHurtOnlyWhenTrue()
	{
		GunShooter gun = Gunner(false).GetComponent<GunShooter>();
		Wait(0.1f);
		gun.Fire(false, 0, 5, 0, null, new Vector3(0, 0, 1), new Vector3(0, 0, -20));
		Assert.Equal(1f, Life());
		gun.Fire(true, 0, 5, 0, null, new Vector3(0, 0, 1), new Vector3(3, 0, -20));
		GameObject hole = GameObject.Find("BulletHole");
		Assert.Same(GameObject.Find("Rock").transform, hole.transform.parent);
		Wait(3.9f);
		Assert.True(hole != null);
		Wait(0.2f);
		Assert.True(hole == null);
	}

	[Fact]
	public void TheBoatLandsItsCrewAndSailsBack()
	{
		Play(1, 1);
		Wait(0.2f);
		GameObject ship = GameObject.Find("Ship");
		GameObject[] crew = GameObject.FindGameObjectsWithTag("AEnemy");
		Assert.Equal(3, crew.Length);
		Assert.All(crew, c => Assert.Same(ship.transform, c.transform.parent));
		Wait(6);
		Assert.NotNull(GameObject.Find("Box"));
		Wait(1.5f);
		Assert.Null(GameObject.Find("Box"));
		Assert.All(crew, c => Assert.Null(c.transform.parent));
		Assert.All(crew, c => Assert.True(c.GetComponent<NavMeshAgent>().enabled));
		Wait(15);
		Assert.True(ship == null);
		Assert.All(crew, c => Assert.True(c != null));
	}
}
