/*
 * A friendly soldier works out once at start whether it stands on the left or the right. Every
 * fireRate seconds it fires at the first object tagged AEnemy. When its life runs out it tells the
 * level which side lost a friend, then removes itself.
 */
using UnityEngine;

public class FriendPerson : MonoBehaviour {

	public float life = 100;
	public float fireRate = 1;

	private FriendFire friendFire;
	private bool isLeft;
	private float fireTime = 0;

	void Start () {
		friendFire = GetComponent<FriendFire>();
		// The side is the nearer of the two born points.
		Transform bornPos = GameObject.FindGameObjectWithTag("friendbornpos").transform;
		isLeft = Vector3.Distance(transform.position, bornPos.FindChild("left").position) < Vector3.Distance(transform.position, bornPos.FindChild("right").position);
	}

	void Update () {
		fireTime += Time.deltaTime;
		if(fireTime>=fireRate){
			// Resetting to zero drops any time left over past fireRate.
			fireTime = 0;
			GameObject enemy = GameObject.FindGameObjectWithTag("AEnemy");
			if(enemy!=null){
				friendFire.Attack(enemy.transform.position);
			}
		}
	}

	void ApplyDamage (float damage) {
		if(life<=0){
			return;
		}
		life -= damage;
		if(life<=0){
			if(isLeft){
				Level.theLevel.DieLeftFriend();
			}
			else{
				Level.theLevel.DieRightFriend();
			}
			Destroy(gameObject);
		}
	}
}
