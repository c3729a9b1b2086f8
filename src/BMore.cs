/*
 * Button that, when clicked, sets isShowMoreApp on the MyCBManager of the Cb-tagged object.
 */
using UnityEngine;

public class BMore : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
    void OnClick()
    {
        GameObject.FindGameObjectWithTag("Cb").GetComponent<MyCBManager>().isShowMoreApp = true;
    }
}
