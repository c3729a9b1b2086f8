/*
 * A reload hook takes the MyAim object, found by its MyAim tag, out of scope view and clears its
 * aim mode flag.
 */
using UnityEngine;

public class ReloadStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	
	public void ReloadStartFunction()
	{
		//AWP换弹夹时站直
		GameObject.FindGameObjectWithTag("MyAim").GetComponent<MyAim>().StopAiming();
		GameObject.FindGameObjectWithTag("MyAim").GetComponent<MyAim>().isInAimMode=false;
	}
}
