/*
 * Button that opens a fixed store listing address through Application.OpenURL; its click sound
 * plays at the shared volume.
 */
using UnityEngine;

public class LinkCS : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
    void OnClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dallevex.gunshootwar");
    }
}
