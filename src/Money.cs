/*
 * Shows the saved coin balance, or 0 if none is saved, once when the label starts.
 */
using UnityEngine;

public class Money : MonoBehaviour 
{
    void Start()
    {
        gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("money", 0) + "";
    }
	
}
