/*
 * During Awake, the equipped flags of seven weapons are passed from MyDefine to PlayerWeapons on
 * the same object.
 */
using UnityEngine;

public class SetEquippedWwapon : MonoBehaviour {
	
	

	// Use this for initialization
	void Awake () {
		
		gameObject.GetComponent<PlayerWeapons>().SetEquipped(MyDefine.AS50equipped,MyDefine.AW50equipped,
		 MyDefine.AWPequipped,MyDefine.Bazookaequipped,MyDefine.M4A1equipped,MyDefine.M134equipped,MyDefine.MP7A1equipped);
	}
}
