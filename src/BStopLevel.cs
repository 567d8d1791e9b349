using UnityEngine;

/// <summary>
/// Empty component; it holds no state and does nothing.
/// </summary>
public class BStopLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
