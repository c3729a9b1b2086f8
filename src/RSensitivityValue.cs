/*
 * Mirrors LSensitivityValue for RValue: it shows the saved value, default 0.5, saves each slider
 * change and trims the label to three characters.
 */
using UnityEngine;

public class RSensitivityValue : MonoBehaviour {

	void Start()
	{
		string saved = PlayerPrefs.GetFloat("RValue", 0.5f).ToString();
		gameObject.GetComponent<UILabel>().text = saved.Substring(0,saved.Length>=3?3:1);
	}
	public void OnSliderChange(float value)
	{
		PlayerPrefs.SetFloat("RValue", value);
		gameObject.GetComponent<UILabel>().text=value.ToString().Substring(0,value.ToString().Length>=3?3:1);
	}
}
