/*
 * Declining closes the parent panel and sends Die to the object tagged Player; nothing happens if
 * no receiver handles it.
 */
using UnityEngine;

public class BWatchNo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	private void OnClick () {
		Destroy(gameObject.transform.parent.gameObject);
		GameObject.FindGameObjectWithTag("Player").SendMessage("Die",SendMessageOptions.DontRequireReceiver);
	}
}
