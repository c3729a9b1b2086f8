/*
 * Closes the enclosing panel by destroying this button's parent, then clears MyDefine.isStoped so
 * that the exit or settings panel can open again.
 */
using UnityEngine;

public class ButttonCancel : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
    void OnClick()
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
        Destroy(gameObject.transform.parent.gameObject);
        MyDefine.isStoped = false;
    }
}
