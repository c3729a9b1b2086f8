/*
 * Pauses the scope around a shot: while MyAim reports aim mode, FireStart calls StopAiming and
 * FireEnd calls Aiming again, and outside aim mode both do nothing.
 */
using UnityEngine;

public class AWPFireEnd : MonoBehaviour 
{
    MyAim myAim;
	void Start () 
    {
        myAim = GameObject.FindGameObjectWithTag("MyAim").GetComponent<MyAim>();
	}
	
    public void FireEnd()
    {
        if (!myAim.isInAimMode)
        {
            return;
        }
        myAim.Aiming();
    }
    public void FireStart()
    {
        if (!myAim.isInAimMode)
        {
            return;
        }
        myAim.StopAiming();
    }
}
