/*
 * Shows the saved Volum, default 1. On each slider change it stores the value in MyDefine.volumn
 * and the prefs, trims the label to three characters, and pushes the volume to the Music-tagged
 * AudioSource and six menu button sounds.
 */
using UnityEngine;

public class LVolumeValue : MonoBehaviour {

	void Start()
	{
		string saved = PlayerPrefs.GetFloat("Volum", 1f).ToString();
		gameObject.GetComponent<UILabel>().text = saved.Substring(0,saved.Length>=3?3:1);
	}
	public void OnSliderChange(float value)
	{
		MyDefine.volumn=value;

		PlayerPrefs.SetFloat("Volum", value);
		gameObject.GetComponent<UILabel>().text=value.ToString().Substring(0,value.ToString().Length>=3?3:1);

		// All six named buttons and the Music-tagged object must be present in the scene whenever
		// the slider moves.
		GameObject.Find("BBack").GetComponent<UIButtonSound>().volume=value;
		GameObject.Find("BMap").GetComponent<UIButtonSound>().volume=value;
		GameObject.Find("BMore").GetComponent<UIButtonSound>().volume=value;
		GameObject.Find("BPlay").GetComponent<UIButtonSound>().volume=value;
		GameObject.Find("BRank").GetComponent<UIButtonSound>().volume=value;
		GameObject.Find("BSetting").GetComponent<UIButtonSound>().volume=value;

		GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume=value;
	}
}
