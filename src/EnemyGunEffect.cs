/*
 * Shows a muzzle flash: OneShow turns the mesh renderer on, and Update hides it once just over 0.1
 * seconds pass; calls while visible are ignored.
 */
using UnityEngine;
//这个脚本写得技术含量不高，增加一个状态开关即可完成。
public class EnemyGunEffect : MonoBehaviour {
	float theTime;
	bool isShow;
	float oneShowTime=0.1f;
	
	public void OneShow(){
		if(isShow){
			return;
		}
		isShow=true;
		this.gameObject.GetComponent<MeshRenderer>().enabled=true;
	}
	
	void Start () {
		this.gameObject.GetComponent<MeshRenderer>().enabled=false;
	}
	
	void Update () {
		if(isShow){
			theTime+=Time.deltaTime;
			if(theTime>oneShowTime){
				isShow=false;
				theTime=0;
				this.gameObject.GetComponent<MeshRenderer>().enabled=false;
			}
		}
	}
}
