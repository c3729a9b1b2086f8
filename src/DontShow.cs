/*
 * Applies the shared volume, and on click stores showRatePanel as 0 and destroys the parent panel.
 */
using UnityEngine;

public class DontShow : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;
	}
	
	void OnClick () {
		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;

		PlayerPrefs.SetInt("showRatePanel",0);
		Destroy(transform.parent.gameObject);
	}
}
