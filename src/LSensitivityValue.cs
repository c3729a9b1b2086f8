/*
 * Shows the saved LValue, default 0.5, and saves each slider change; the label keeps three
 * characters, so 0.25 shows as 0.2.
 */
using UnityEngine;

public class LSensitivityValue : MonoBehaviour {

	void Start()
	{
		string saved = PlayerPrefs.GetFloat("LValue", 0.5f).ToString();
		gameObject.GetComponent<UILabel>().text = saved.Substring(0,saved.Length>=3?3:1);
	}
	public void OnSliderChange(float value)
	{
		PlayerPrefs.SetFloat("LValue", value);
		gameObject.GetComponent<UILabel>().text=value.ToString().Substring(0,value.ToString().Length>=3?3:1);
	}
}
