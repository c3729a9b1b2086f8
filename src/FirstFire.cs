/*
 * On the first click only, broadcasts FightStart to each AEnemy-tagged object and its children,
 * then sets MyDefine.isFightStart.
 */
using UnityEngine;

public class FirstFire : MonoBehaviour {
	bool isFirstFire=true;
	void Start () {
	}
	
	void OnClick(){
		if(isFirstFire){
			isFirstFire=false;
			GameObject[] enemies=GameObject.FindGameObjectsWithTag("AEnemy");
			foreach(var enemy in enemies){
				enemy.BroadcastMessage("FightStart",SendMessageOptions.DontRequireReceiver);
			}
			MyDefine.isFightStart=true;
		}
	}
}
