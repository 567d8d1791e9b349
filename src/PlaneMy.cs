using UnityEngine;

public class PlaneMy : MonoBehaviour {

	/// <summary>
	/// Gives the plane's EenmyPerson its life; the born point and isOld are not used.
	/// </summary>
	public void SetPlane (int posId, Transform bornPos, int life, bool isOld) {
		GetComponent<EenmyPerson>().life = life;
	}
}
