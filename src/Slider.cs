/*
 * Sets the slider from the prefs by object name in Awake, before any Start runs. LSlider and
 * RSlide use 0.5 defaults, and any other name uses volume with default 1.
 */
using UnityEngine;

public class Slider : MonoBehaviour {

	void Awake () {
		if(gameObject.name=="LSlider"){
			gameObject.GetComponent<UISlider>().sliderValue= PlayerPrefs.GetFloat("LValue", 0.5f);
		}
		else if(gameObject.name=="RSlide"){
			gameObject.GetComponent<UISlider>().sliderValue= PlayerPrefs.GetFloat("RValue", 0.5f);
		}
		else{
			gameObject.GetComponent<UISlider>().sliderValue= PlayerPrefs.GetFloat("Volum", 1f);
		}
	}
}
