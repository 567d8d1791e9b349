using UnityEngine;

public class EenmyPerson : MonoBehaviour {

	public int posId;
	public float life = 100;
	public int type = 1;	//1 soldier, 2 tank, 3 plane
	public int score = 100;	//100 soldier, 300 tank, 400 plane
	public int damage = 5;	//the damage its gun deals

	private EnemyShoot enemyShoot;
	private bool isAttacking = false;

	void Start () {
		enemyShoot = GetComponent<EnemyShoot>();
		enemyShoot.SetDamage(damage);
		// A boat's crew waits for LandBeach; anyone else attacks at once.
		if(transform.parent==null){
			isAttacking = true;
		}
	}

	void LandBeach () {
		transform.parent = null;
		GetComponent<NavMeshAgent>().enabled = true;
		isAttacking = true;
	}

	void Update () {
		// EnemyShoot's fireRate paces the shots.
		if(isAttacking){
			enemyShoot.Attack(true);
		}
	}

	public void ApplyDamagePlayer (float damage) {
		// Dead enemies ignore further hits, so the score and the kill are counted once.
		if(life<=0){
			return;
		}
		float oldLife = life;
		life -= damage;
		if(life<=0){
			Level.theLevel.AddScore(score);
			Level.theLevel.dieAEnemy(type);
			Destroy(gameObject);
		}
		// Runs after Destroy, which takes effect at the end of the frame, so transform is still
		// valid. With life 100 and damage 30 it passes 1.0 and 0.3.
		Level.theLevel.SetEnemyLifeBar(oldLife/100, damage/100, transform);
	}
}
