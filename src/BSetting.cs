/*
 * Same as the play button, except that it stores panel id 1 before loading SniperMenu.
 */
using UnityEngine;

public class BSetting : MonoBehaviour 
{
    void Start()
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
    }
    void OnClick()
    {
        MyDefine.panelID = 1;
        Application.LoadLevel("SniperMenu");
    }
}
