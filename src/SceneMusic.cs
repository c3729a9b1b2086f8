/*
 * Plays background music at the saved Volum level once per run. DontDestroyOnLoad keeps this
 * object across scene loads, and the static sceneMusicOn flag makes later copies skip playback.
 */
using UnityEngine;

public class SceneMusic : MonoBehaviour
{
	void Awake ()
    {
        if (!MyDefine.sceneMusicOn)
        {
            gameObject.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("Volum",1);
            gameObject.GetComponent<AudioSource>().Play();
            DontDestroyOnLoad(gameObject);
            MyDefine.sceneMusicOn = true;
        }
	}
	void Start () 
    {
	}
}
