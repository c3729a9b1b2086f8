using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	public int health=100;

	public void ApplyDamage(int damage){
	}
}
