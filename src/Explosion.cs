/*
 * Destroys this game object three seconds after it starts.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	void Start () {
		GameObject.Destroy(this.gameObject,3);
	}
}
