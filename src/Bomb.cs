/*
 * On a collision the bomb hides its mesh, disables its box collider, plays its clip and spawns an
 * explosion at the first contact point. It then damages each AEnemy-tagged object within nextToSee
 * units, damages the player if within 4 units, and destroys itself after half a second.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
    public GameObject explosion;
    public AudioClip theClip;
    public int nextToSee=9;
    public int thedistance=1000;
	// Use this for initialization
	void Start () 
    {
        
	}

    void OnCollisionEnter(Collision other)
    {
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        Debug.Log("bomb hit thing");
        audio.PlayOneShot(theClip);

        Vector3 hitPosition = other.contacts[0].point;

        Instantiate(explosion, hitPosition, Quaternion.identity);

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("AEnemy");

        for (int i = 0; i < enemies.Length; i++)
        {
            float distance = Vector3.Distance(hitPosition,enemies[i].transform.position);

            if (distance < nextToSee)
            {
                // Damage falls off linearly from thedistance at the hit point to zero at
                // nextToSee. With the defaults 1000 and 9, an enemy 3 units away gets 1000 * 6/9,
                // about 667.
                float applyDamageAmount = thedistance * ((nextToSee - distance) / nextToSee);

                enemies[i].gameObject.BroadcastMessage("ApplyDamagePlayer", applyDamageAmount, SendMessageOptions.DontRequireReceiver);
            }
        }

        if (Vector3.Distance(hitPosition, GameObject.FindGameObjectWithTag("Player").transform.position) < 4.0f)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().ApplyDamage(1000);   
        }
        Destroy(gameObject, 0.5f);
    }
}
