using UnityEngine;

public class RightControl : MonoBehaviour {

	public bool isAiming;

	public void SetSensitivety(float sensitivity){
	}

	public void BackSensitivety(){
	}
}
