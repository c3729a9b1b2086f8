/*
 * Applies the shared volume to the click sound; a click calls submitScore1 and then show1 on the
 * Leaderboards component of the LeaderBoard-tagged object.
 */
using UnityEngine;

public class rank1 : MonoBehaviour {
	private void Start () {
		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;
	}

	private void OnClick(){
		GameObject.FindGameObjectWithTag("LeaderBoard").GetComponent<Leaderboards>().submitScore1();
		GameObject.FindGameObjectWithTag("LeaderBoard").GetComponent<Leaderboards>().show1();
	}
}
