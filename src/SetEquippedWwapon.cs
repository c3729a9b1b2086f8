using UnityEngine;

public class SetEquippedWwapon : MonoBehaviour {
	
	

	// Use this for initialization
	void Awake () {
		
		// The second and third arguments both pass the AWP flag.
		gameObject.GetComponent<PlayerWeapons>().SetEquipped(MyDefine.AS50equipped,MyDefine.AWPequipped,
		 MyDefine.AWPequipped,MyDefine.Bazookaequipped,MyDefine.M4A1equipped,MyDefine.M134equipped,MyDefine.MP7A1equipped);
	}
}
