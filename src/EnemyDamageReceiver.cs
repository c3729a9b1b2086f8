using UnityEngine;

/// <summary>
/// Takes the player's shots and bombs for an enemy: each hit goes to the enemy's Hit, and the one
/// that empties hitPoints to its Die. Hits after death are ignored.
/// </summary>
public class EnemyDamageReceiver : MonoBehaviour {

	public float hitPoints;

	private bool isDie;

	public void ApplyDamagePlayer(float damage){
		if(isDie){
			return;
		}
		hitPoints-=damage;
		SendMessage("Hit",damage);
		if(hitPoints<=0){
			isDie=true;
			SendMessage("Die",(int)damage);
		}
	}
}
