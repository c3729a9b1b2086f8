/*
 * Destroys its object once four seconds of frame time have accumulated.
 */
using UnityEngine;

public class WallHole : MonoBehaviour {
	float time;
	void Update () {
		if(time<4){

			time+=Time.deltaTime;
			if(time>=4){
				Destroy(this.gameObject);
			}
		}
	}
}
