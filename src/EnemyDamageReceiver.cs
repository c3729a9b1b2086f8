using UnityEngine;

public class EnemyDamageReceiver : MonoBehaviour {

	public float hitPoints;
}
