using UnityEngine;

/// <summary>
/// The right side of the screen: a drag turns the view. The scope lowers the sensitivity while
/// aiming; otherwise it is the saved "RValue" that the settings screen sets.
/// </summary>
public class RightControl : MonoBehaviour {

	public bool isAiming;

	private float sensitivity;
	private Transform theCamera;

	void Start () {
		theCamera=GameObject.FindGameObjectWithTag("MainCamera").transform;
		BackSensitivety();
	}

	public void SetSensitivety(float value){
		sensitivity=value;
	}

	public void BackSensitivety(){
		sensitivity=PlayerPrefs.GetFloat("RValue",0.5f);
	}

	void OnDrag(Vector2 delta){
		Vector3 angles=theCamera.eulerAngles;
		theCamera.eulerAngles=new Vector3(angles.x-delta.y*sensitivity,angles.y+delta.x*sensitivity,0);
	}
}
