/*
 * Opens an exit panel when the button is clicked or Escape is pressed, and first sets the ad
 * manager's isShow flag. The static MyDefine.isStoped flag stops a second panel from opening while
 * one is up, and the cancel button clears that flag.
 */
using UnityEngine;

public class BExit : MonoBehaviour 
{
    public GameObject exitPanel;
    void Show()
    {
        GameObject panel = (GameObject)Instantiate(exitPanel);
        // Parenting under the object named Camera and then setting local scale to one keeps the
        // instance at unit size relative to that camera.
        panel.transform.parent = GameObject.Find("Camera").transform;
        panel.transform.localPosition = new Vector3(0, 34, 0);
        panel.transform.localScale = new Vector3(1, 1, 1);
        MyDefine.isStoped = true;
    }
	void Start () 
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
    void OnClick()
    {
        GameObject.FindGameObjectWithTag("Ad").GetComponent<MyAdManger>().isShow = true;
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
        if (!MyDefine.isStoped)
        {
            Show();
        }

    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject.FindGameObjectWithTag("Ad").GetComponent<MyAdManger>().isShow = true;
            if (!MyDefine.isStoped)
            {
                Show();
            }
        }
    }
}
