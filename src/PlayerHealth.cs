using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	public float health = 100;

	/// <summary>
	/// Hits and the tank's splash lower the health shown on the life bar; the first time it
	/// reaches zero the revive offer is shown.
	/// </summary>
	public void ApplyDamage (float damage) {
		if(health<=0){
			return;
		}
		health -= damage;
		Level.theLevel.SetLifeBar((int)health);
		if(health<=0){
			Level.theLevel.ShowBeforeDie();
		}
	}

	//revive
	public void SetHealth (int h) {
		health = h;
	}

	public void Die () {
		Level.theLevel.GameOver();
	}
}
