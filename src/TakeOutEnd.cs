/*
 * Public hook that calls ShowNearButton on the "MyAim"-tagged object.
 */
using UnityEngine;

public class TakeOutEnd : MonoBehaviour {
	
	void Start () {
	
	}
	
	public void TakeOutEndFunction()
	{
		GameObject.FindGameObjectWithTag("MyAim").GetComponent<MyAim>().ShowNearButton();
	}
}
