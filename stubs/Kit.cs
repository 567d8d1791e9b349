// Stand-in for the outside weapon and input kit: GunScript, PlayerWeapons, EffectsManager,
// UseEffects, TimedObjectDestructorDB and InputItem, with only the members the scripts use.
using UnityEngine;

public class GunScript : MonoBehaviour
{
	public int clips;
	public int ammoLeft;
	public int ammoPerClip = 30;
	public string nameBulletNum;
	public bool nendToCount;
}

// The weapon objects are set in the scene; slot i is weapons[i].
public class PlayerWeapons : MonoBehaviour
{
	public static PlayerWeapons PW;
	public int selectedWeapon;
	public GameObject[] weapons;
	private bool selectedOnce;

	void Awake()
	{
		PW = this;
	}

	void Update()
	{
		if (!selectedOnce)
		{
			selectedOnce = true;
			SelectWeapon(selectedWeapon);
		}
	}

	public void SelectWeapon(int index)
	{
		for (int i = 0; i < weapons.Length; i++)
			if (i != index)
				weapons[i].SendMessage("DeselectWeapon", SendMessageOptions.DontRequireReceiver);
		weapons[index].SendMessage("SelectWeapon", SendMessageOptions.DontRequireReceiver);
		weapons[index].SendMessage("UpdateAmmo", SendMessageOptions.DontRequireReceiver);
		weapons[index].SendMessage("UpdateClips", SendMessageOptions.DontRequireReceiver);
	}
}

// Makes the decal prefab of the given index at the hit point, parented to the hit object.
public class EffectsManager : MonoBehaviour
{
	public GameObject[] decals;

	void ApplyDecal(UnityScript.Lang.Array info)
	{
		GameObject decal = (GameObject)Instantiate(decals[(int)info[4]], (Vector3)info[0], (Quaternion)info[1]);
		decal.transform.parent = (Transform)info[2];
	}
}

public class UseEffects : MonoBehaviour
{
	public int setIndex;
}

// Destroys its object timeOut seconds after it was added.
public class TimedObjectDestructorDB : MonoBehaviour
{
	public float timeOut = 1;
	private float time;

	void Update()
	{
		time += Time.deltaTime;
		if (time >= timeOut)
			Destroy(gameObject);
	}
}

public class InputItem : MonoBehaviour
{
	public float axis;
	public bool up;
	public bool down;
	public bool got;
}
