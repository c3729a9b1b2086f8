/*
 * Shows a floating money label: Start sets its text, color and scale from the object's name, and
 * Update moves it up each frame and destroys it after two seconds.
 */
using UnityEngine;

public class CoinLabel : MonoBehaviour {
	private Transform mTransform;
	private float time;
	private int speed=40;
	private int bigSize=45;
	void Start () {
		mTransform=this.gameObject.transform;
		// Names other than l1, l3, l4 and l5 keep the label's own text and color, with the default
		// scale 45.
		if(this.gameObject.name=="l1"){
			bigSize=25;
			this.gameObject.GetComponent<UILabel>().text="+100$";
			this.gameObject.GetComponent<UILabel>().color=Color.green;
		}
		else if(this.gameObject.name=="l3"){
			bigSize=30;
			this.gameObject.GetComponent<UILabel>().text="+150$";
			this.gameObject.GetComponent<UILabel>().color=Color.red;
		}
		else if(this.gameObject.name=="l4"){
			bigSize=40;
			this.gameObject.GetComponent<UILabel>().text="+300$";
			this.gameObject.GetComponent<UILabel>().color=Color.red;
		}
		else if(this.gameObject.name=="l5"){
			bigSize=45;
			this.gameObject.GetComponent<UILabel>().text="+400$";
			this.gameObject.GetComponent<UILabel>().color=Color.yellow;
		}
		mTransform.localScale=new Vector3(bigSize,bigSize,0);
	}

	void Update () {
		time+=Time.deltaTime;
		mTransform.localPosition+=new Vector3(0,speed*Time.deltaTime,0);
		// At 40 units per second, the label ends about 80 local units above where it started.
		if(time>2.0f){
			GameObject.Destroy(this.gameObject);
		}
	}
}
