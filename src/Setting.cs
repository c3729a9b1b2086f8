/*
 * On click, if no panel has set MyDefine.isStoped, spawns the settings panel under the object
 * named Panel at unit scale, placed at local z -10.
 */
using UnityEngine;

public class Setting : MonoBehaviour 
{
    public GameObject settingPanel;
	void Start () 
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
    void OnClick()
    {
        if (!MyDefine.isStoped)
        {
            GameObject panel = (GameObject)Instantiate(settingPanel);
            panel.transform.parent = GameObject.Find("Panel").transform;
            panel.transform.localScale = new Vector3(1, 1, 1);
            panel.transform.localPosition = new Vector3(0, 0, -10);
        }
    }
}
