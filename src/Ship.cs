/*
 * Runs a landing craft that carries enemy soldiers to the beach and then leaves. Start fills the
 * stand positions, spawns soldiers as children of the ship, and sends the NavMeshAgent to a random
 * object tagged shipdes. Update stops the ship once it passes the beach line and broadcasts
 * LandBeach to the ship and its children. Eight seconds later it heads for a random object tagged
 * shipbornpos and destroys itself on arrival.
 */
using UnityEngine;

public class Ship : MonoBehaviour {
	private float waitTimeToBack = 8.0f;
	private float waitTimeToDestory = 12.0f;
	public GameObject[] enemyPerson;
	private Transform[] standPos;
	/// <summary>
	/// Local Y rotation for each stand slot, indexed the same as standPos and posId.
	/// </summary>
	private Vector3[] rotations=new Vector3[]{new Vector3(0,-90,0),new Vector3(0,90,0),new Vector3(0,-90,0),new Vector3(0,90,0),new Vector3(0,-90,0),new Vector3(0,-90,0)};

	NavMeshAgent mAgent;
	Transform mTransform;
	Transform firstDes;
	GameObject[] des;

	bool isLanded=false;

	float theTime=0;
	bool startBack=false;
	Transform backToTransform;
	int nowLevel;

	public GameObject box;

	/// <summary>
	/// Always fills slots 0, 1 and 5, and adds slot 2 above level 3, slot 3 above level 10 and slot
	/// 4 above level 30. For example, level 12 fills slots 0, 1, 2, 3 and 5, which is five
	/// soldiers. Each soldier's agent is disabled and it is parented to the ship so it rides along.
	/// Every spawn increments both Level counters.
	/// </summary>
	void GenerateEnemy(int num){
		GameObject enemy;

		enemy=(GameObject)Instantiate(enemyPerson[Random.Range(0,enemyPerson.Length)],standPos[0].position,Quaternion.identity);
		 enemy.GetComponent<NavMeshAgent>().enabled=false;
		enemy.transform.parent=this.gameObject.transform;
		enemy.transform.localRotation=Quaternion.Euler(rotations[0]);
		enemy.GetComponent<EenmyPerson>().posId=0;
		Level.theLevel.enemyNumPersonNow++;
		Level.theLevel.enemyNumTotalNow++;

		enemy=(GameObject)Instantiate(enemyPerson[Random.Range(0,enemyPerson.Length)],standPos[1].position,Quaternion.identity);
		 enemy.GetComponent<NavMeshAgent>().enabled=false;
		enemy.transform.parent=this.gameObject.transform;
		enemy.transform.localRotation=Quaternion.Euler(rotations[1]);
		enemy.GetComponent<EenmyPerson>().posId=1;
		Level.theLevel.enemyNumPersonNow++;
		Level.theLevel.enemyNumTotalNow++;

        if (nowLevel > 3)
        {

            enemy = (GameObject)Instantiate(enemyPerson[Random.Range(0, enemyPerson.Length)], standPos[2].position, Quaternion.identity);
            enemy.GetComponent<NavMeshAgent>().enabled = false;
            enemy.transform.parent = this.gameObject.transform;
            enemy.transform.localRotation = Quaternion.Euler(rotations[2]);
            enemy.GetComponent<EenmyPerson>().posId = 2;
            Level.theLevel.enemyNumPersonNow += 1;
            Level.theLevel.enemyNumTotalNow += 1;

        }

        if (nowLevel > 10)
        {

            enemy = (GameObject)Instantiate(enemyPerson[Random.Range(0, enemyPerson.Length)], standPos[3].position, Quaternion.identity);
            enemy.GetComponent<NavMeshAgent>().enabled = false;
            enemy.transform.parent = this.gameObject.transform;
            enemy.transform.localRotation = Quaternion.Euler(rotations[3]);
            enemy.GetComponent<EenmyPerson>().posId = 3;
            Level.theLevel.enemyNumPersonNow += 1;
            Level.theLevel.enemyNumTotalNow += 1;
        }

        if (nowLevel > 30)
        {

            enemy = (GameObject)Instantiate(enemyPerson[Random.Range(0, enemyPerson.Length)], standPos[4].position, Quaternion.identity);
            enemy.GetComponent<NavMeshAgent>().enabled = false;
            enemy.transform.parent = this.gameObject.transform;
            enemy.transform.localRotation = Quaternion.Euler(rotations[4]);
            enemy.GetComponent<EenmyPerson>().posId = 4;
            Level.theLevel.enemyNumPersonNow += 1;
            Level.theLevel.enemyNumTotalNow += 1;
        }
		enemy=(GameObject)Instantiate(enemyPerson[Random.Range(0,enemyPerson.Length)],standPos[5].position,Quaternion.identity);
		 enemy.GetComponent<NavMeshAgent>().enabled=false;
		enemy.transform.parent=this.gameObject.transform;
		enemy.transform.localRotation=Quaternion.Euler(rotations[5]);
		enemy.GetComponent<EenmyPerson>().posId=5;
		Level.theLevel.enemyNumPersonNow++;
		Level.theLevel.enemyNumTotalNow++;
	}

	void Start () {
        // standPos must be filled before GenerateEnemy runs, because spawning reads it.
        nowLevel=MyDefine.nowLevel;
		mTransform=this.gameObject.transform;
		mAgent=mTransform.GetComponent<NavMeshAgent>();
		des=GameObject.FindGameObjectsWithTag("shipdes");

		standPos=new Transform[6];
		// The child names skip pos4, so array slots 3 to 5 hold pos5, pos6 and pos7.
		standPos[0]=mTransform.FindChild("standPos").transform.FindChild("pos1");
		standPos[1]=mTransform.FindChild("standPos").transform.FindChild("pos2");
		standPos[2]=mTransform.FindChild("standPos").transform.FindChild("pos3");
		standPos[3]=mTransform.FindChild("standPos").transform.FindChild("pos5");
		standPos[4]=mTransform.FindChild("standPos").transform.FindChild("pos6");
		standPos[5]=mTransform.FindChild("standPos").transform.FindChild("pos7");

		GenerateEnemy(1);

		mAgent.SetDestination(des[Random.Range(0,des.Length)].transform.position);


	}

	void Update () {
	
		if(!isLanded){
			// Passing z = -26 counts as reaching the beach. isLanded makes this happen once.
			if(mTransform.position.z>-26f){
				Destroy(box);
				this.gameObject.BroadcastMessage("LandBeach",SendMessageOptions.DontRequireReceiver);
				mAgent.Stop();
				isLanded=true;
			}
		}

		// After landing, theTime counts up so the ship waits waitTimeToBack seconds before
		// leaving.
		if(isLanded){
			theTime+=Time.deltaTime;
			// startBack makes the return point get chosen and the agent resumed only once.
			if(!startBack && theTime>=waitTimeToBack){
				startBack=true;
				GameObject[] bornPositions=GameObject.FindGameObjectsWithTag("shipbornpos");
				mAgent.Resume();
                backToTransform = bornPositions[Random.Range(0, bornPositions.Length)].transform;
                mAgent.SetDestination(backToTransform.position);
			}

            // The startBack check comes first, so backToTransform is only read after it has been
            // assigned.
            if (startBack && Vector3.Distance(mTransform.position, backToTransform.position) < 3.0f)
            {
                Destroy(this.gameObject);
            }


		}
	
	}

	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag=="ship"){
		
		}
	}



}
