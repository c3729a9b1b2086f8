/*
 * Button that opens a third fixed store listing address through Application.OpenURL; its click
 * sound plays at the shared volume.
 */
using UnityEngine;

public class Rate : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
    void OnClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dallevex.gunfiredefense");
    }
}
