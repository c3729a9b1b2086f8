/*
 * Shows the saved scoreMapFour score, default 0, in this object's label.
 */
using UnityEngine;

public class ScoreMap4 : MonoBehaviour {

	void Start () {
		gameObject.GetComponent<UILabel> ().text = PlayerPrefs.GetInt ("scoreMapFour", 0)+"";
	}
}
