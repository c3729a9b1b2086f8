/*
 * Shows the saved total1 score, default 0, in this object's label.
 */
using UnityEngine;

public class ScoreMap1 : MonoBehaviour {
	
	void Start () {
		gameObject.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("total1", 0)+"";
	}
}
