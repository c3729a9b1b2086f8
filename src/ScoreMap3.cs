/*
 * Shows the saved scoreMapThree score, default 0, in this object's label.
 */
using UnityEngine;

public class ScoreMap3 : MonoBehaviour {
	
	void Start () {
		gameObject.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("scoreMapThree", 0)+"";
	}
}
