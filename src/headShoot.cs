using UnityEngine;

public class headShoot : MonoBehaviour {
	float theTime;
	bool isShow=false;
	float oneShowTime=1.5f;
	public void OneShow(){
		// Calls while the label is shown are ignored, so the 1.5 s timer is not restarted.
		if(isShow){
			return;
		}
		isShow=true;

		gameObject.GetComponent<UISprite>().enabled=true;

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isShow){
			theTime+=Time.deltaTime;
			if(theTime>oneShowTime){
				isShow=false;
				// The timer is reset so the next show lasts the full 1.5 s.
				theTime=0;
				gameObject.GetComponent<UISprite>().enabled=false;
			}
		}
	}
}
