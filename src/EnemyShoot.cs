using UnityEngine;

/// <summary>
/// An enemy's shot: the enemy script picks the target, the level sets the hit chance and damage.
/// The target is the player's "theTarget" until told otherwise.
/// </summary>
public class EnemyShoot : MonoBehaviour {

	private int hitPercentage;
	private int damage;
	private Transform target;

	void Awake () {
		target=GameObject.FindGameObjectWithTag("Player").transform.FindChild("theTarget");
	}

	public void SetHitPercentage(int percentage){
		hitPercentage=percentage;
	}

	public void SetDamage(int theDamage){
		damage=theDamage;
	}

	public void ChangeShootTarget(Transform newTarget){
		target=newTarget;
	}

	/// <summary>
	/// A shot meant to hit lands when Random.Range(0,100) is under the hit percentage. A target
	/// that is gone, such as a dead friend, takes nothing.
	/// </summary>
	public void Attack(bool isHit){
		if(!isHit || target==null || Random.Range(0,100)>=hitPercentage){
			return;
		}
		if(target.parent.tag=="Player"){
			target.parent.GetComponent<PlayerHealth>().ApplyDamage(damage);
		}
		else{
			target.parent.GetComponent<Friend>().ApplyDamage(damage);
		}
	}
}
