using UnityEngine;

public class MedicineNum : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        // Read once at Start; a missing key shows 0.
        gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("Medicalnum", 0) + "";
	}
	
}
