using UnityEngine;

/// <summary>
/// The guns the player carries into the battle. The first carried one, in the order of
/// SetEquipped's arguments, is taken out when the level starts.
/// </summary>
public class PlayerWeapons : MonoBehaviour {

	// The field of view last set by the scope.
	public static float fieldOfView=60;

	private string[] gunNames=new string[]{"AS50","AW50","AWP","Bazooka","M4A1","M134","MP7A1"};
	private bool[] equipped;

	public void SetEquipped(bool as50,bool aw50,bool awp,bool bazooka,bool m4a1,bool m134,bool mp7a1){
		equipped=new bool[]{as50,aw50,awp,bazooka,m4a1,m134,mp7a1};
		for(int i=0;i<equipped.Length;i++){
			if(equipped[i]){
				TakeOut(gunNames[i]);
				return;
			}
		}
	}

	/// <summary>
	/// The take-out animation's event calls TakeOutEndFunction, which shows the scope button.
	/// </summary>
	void TakeOut(string gunName){
		GameObject.FindGameObjectWithTag("MyAim").GetComponent<MyAim>().SetGun(gunName);
		gameObject.GetComponent<Animator>().Play("takeOut");
	}
}
