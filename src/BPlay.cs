/*
 * Button that stores panel id 0 in MyDefine.panelID and then loads the SniperMenu scene.
 */
using UnityEngine;

public class BPlay : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
    void OnClick()
    {
        MyDefine.panelID = 0;
		Application.LoadLevel("SniperMenu");
    }
}
