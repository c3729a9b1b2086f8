using UnityEngine;

public class EnemyShoot : MonoBehaviour {

	public void SetHitPercentage(int percentage){
	}

	public void SetDamage(int damage){
	}
}
