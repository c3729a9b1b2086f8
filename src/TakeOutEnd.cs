/*
 * Finds the object tagged MyAim and calls ShowNearButton on it.
 */
using UnityEngine;

public class TakeOutEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	public void TakeOutEndFunction(){
		GameObject.FindGameObjectWithTag("MyAim").GetComponent<MyAim>().ShowNearButton();

	}
}
