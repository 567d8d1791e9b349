/*
 * Destroys its own object four seconds after it starts updating.
 */
using UnityEngine;

public class WallHole : MonoBehaviour {
	private float time;
	
	void Update () {
		if(time<4)
		{
			time+=Time.deltaTime;
			if(time>=4)
			{
				Destroy(gameObject);
			}
		}
	}
}
