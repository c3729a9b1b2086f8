/*
 * Button that quits the application when clicked; its click sound plays at the shared volume.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour 
{
	void Start () 
    {
        gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
    void OnClick()
    {
        Application.Quit();
    }
}
