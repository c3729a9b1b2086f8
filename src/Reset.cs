/*
 * On click, restores the defaults of 0.5 for LValue and RValue and 1 for Volum, writing them to
 * the prefs, the three sliders and their labels.
 */
using UnityEngine;

public class Reset : MonoBehaviour {

	public UISlider volumeSlider,lSlider,rSlider;
	public UILabel volumeValue,lValue,rValue;

	void SetVolumn(float v){
		gameObject.GetComponent<UIButtonSound>().volume=v;
		Debug.Log ("gdgd");
	}

	void OnClick()
	{
		PlayerPrefs.SetFloat("LValue", 0.5f);
		PlayerPrefs.SetFloat("RValue", 0.5f);
		PlayerPrefs.SetFloat("Volum", 1f);
		volumeSlider.sliderValue=1f;
		lSlider.sliderValue=0.5f;
		rSlider.sliderValue=0.5f;
		volumeValue.text="1";
		lValue.text="0.5";
		rValue.text="0.5";
	}
}
