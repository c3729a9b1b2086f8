/*
 * Fills this label once, in Start, with a saved ammo count chosen by the object's name, using the
 * same PlayerPrefs keys that BuyGuns adds to. After that the label changes only where other code
 * rewrites its text.
 */
using UnityEngine;

public class GunBulletLeft : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        // If the name matches no branch, the label's existing text is left unchanged.
        if (gameObject.name == "AS50Left")
        {
            gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("AS50num", 0) + "";
        }
        else if (gameObject.name == "AW50Left")
        {
            // Unlike the other keys, AW50num falls back to 10 when unset, so a fresh save shows 10
            // here.
            gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("AW50num", 10) + "";
        }
        else if (gameObject.name == "AWPLeft")
        {
            gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("AWPnum", 0) + "";
        }
        else if (gameObject.name == "BazookaLeft")
        {
            gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("Bazookanum", 0) + "";
        }
        else if (gameObject.name == "M4A1Left")
        {
            gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("M4A1num", 0) + "";
        }
        else if (gameObject.name == "M134Left")
        {
            gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("M134num", 0) + "";
        }
        else if (gameObject.name == "MP7A1Left")
        {
            gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("MP7A1num", 0) + "";
        }
        else if (gameObject.name == "BombLeft")
        {
            gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("bombnum", 0) + "";
        }
        
	}
	
	
}
