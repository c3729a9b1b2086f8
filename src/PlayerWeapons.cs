using UnityEngine;

public class PlayerWeapons : MonoBehaviour {

	public static float fieldOfView;

	public void SetEquipped(bool as50,bool aw50,bool awp,bool bazooka,bool m4a1,bool m134,bool mp7a1){
	}
}
