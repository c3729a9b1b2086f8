/*
 * Applies the shared volume, and on click destroys the parent panel without writing showRatePanel.
 */
using UnityEngine;

public class Later : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;
	}
	
	void OnClick () {
		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;
		
		Destroy(transform.parent.gameObject);
	}
}
