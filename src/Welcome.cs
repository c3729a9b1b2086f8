/*
 * Initializes MyDefine in Awake. In Start it loads the saved volume, clears isBack, sets the Cb
 * manager's isShow unless isBackToWelcome is set, and shows the banner ad.
 */
using UnityEngine;

public class Welcome : MonoBehaviour
{

	void Awake()
	{
        MyDefine.Init();
	}
    void Start()
    {

        MyDefine.volumn=PlayerPrefs.GetFloat("Volum",1);
        MyDefine.isBack = false;
        if (!MyDefine.isBackToWelcome)
        {
            GameObject.FindGameObjectWithTag("Cb").GetComponent<MyCBManager>().isShow = true;
        }
        GameObject.FindGameObjectWithTag("Ad").GetComponent<MyAdManger>().ShowBanner(true);
    }
}
