/*
 * Shows the saved total2 score, default 0, in this object's label.
 */
using UnityEngine;

public class ScoreMap2 : MonoBehaviour {
	
	void Start () {
		gameObject.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("total2", 0)+"";
	}
}
