using UnityEngine;

/// <summary>
/// The player's life. At 0 the enemies stop, and 3 s later the game goes back to the menu.
/// </summary>
public class PlayerHealth : MonoBehaviour {

	public const int fullHealth=100;
	public int health=fullHealth;

	private bool isDie;
	private float dieTime;
	private float backToMenuTime=3;

	public void ApplyDamage(int damage){
		if(isDie){
			return;
		}
		health-=damage;
		if(health<=0){
			health=0;
			isDie=true;
			foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("AEnemy")){
				enemy.SendMessage("PlayerDie",SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void Update () {
		if(!isDie){
			return;
		}
		dieTime+=Time.deltaTime;
		if(dieTime>=backToMenuTime){
			// Once only: the script stops with the scene load.
			enabled=false;
			MyDefine.isBack=true;
			Application.LoadLevel("SniperMenu");
		}
	}
}
