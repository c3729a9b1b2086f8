using UnityEngine;

/// <summary>
/// Removes the object once more than 4 s have passed since its first Update.
/// </summary>
public class TankOver : MonoBehaviour {
	float lifeTime=4;
	float theTime=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		theTime+=Time.deltaTime;
		if(theTime>lifeTime){
			Destroy(this.gameObject);
		}
	}
}
