/*
 * Drives an enemy tank through repeating run and stop phases. In the run phase it heads to a
 * random object tagged tankdes, and in its last timeToPlayer seconds it turns toward its target.
 * In the stop phase it halts, turns toward the target and fires once the reload time has passed
 * and the target is visible. A new cycle then starts with a fresh random run time and possibly a
 * new target: the player, or one of up to two objects tagged friend. SetEnemy scales health, fire
 * interval, hit chance and damage by level.
 */
using UnityEngine;

public class Tank : MonoBehaviour {

	private bool isRunFirstFrame= true;
	private bool isStopFirstFrame=true;
	private GameObject[] des;
	private NavMeshAgent mAgent;
	float enemyTime=0.0F;


	float runToTime;
	float stopToTime;

	public AudioClip dieSound;
	public AudioClip hitSound;

	bool isDie=false;
	bool isDieAniClosed=false;

	private int shootFriendPercentage=50;


	public GameObject shootEffect;
	public LayerMask blocksVision;
	Transform mTransform;
	Transform thePlayerTransform;
	public Transform theFirePositionTransform;
	Transform playerDirection;


	Transform shootObjectTransform;



	bool shootOn=false;
	
	float theFireTime=0;
	int nowLevel;
	bool isPlayerDie=false;
	bool isTurnedToPlayer=false;


	float stopTimeMax=5.0f;
	float oneShootTime=2.1f;
	int fullLife=500;
	float life=500;
	float runSpeed=2.6f;
	int mRotSpeed=120;
	/// <summary>
	/// Length of the window at the end of each run phase when the tank steers toward its target.
	/// </summary>
	const float timeToPlayer=1.4f;
	
	private Transform theLifeBarPosTransform;
	void InitDes(){
		des=GameObject.FindGameObjectsWithTag("tankdes");
	}
	void InitVariable(){
		nowLevel=MyDefine.nowLevel;
		mTransform=this.gameObject.transform;
		thePlayerTransform=GameObject.FindGameObjectWithTag("Player").transform.FindChild("theTarget").transform;
		
		mAgent=this.gameObject.GetComponent<NavMeshAgent>();
		InitDes();
		life=fullLife;
		theLifeBarPosTransform=mTransform.FindChild("LifeBarPos").transform;
		playerDirection=GameObject.FindGameObjectWithTag("shootdirection").transform;
		shootObjectTransform=thePlayerTransform;
	}
	/// <summary>
	/// If the target is the player and no friends exist, the target is kept. Otherwise there is a
	/// shootFriendPercentage chance to pick a friend: the only one, or one of two at random. With
	/// three or more friends, or when the roll fails, the target is the player. The choice is sent
	/// to the tank's own components as ChangeShootTarget.
	/// </summary>
	void ChangeShootObject(){

		GameObject[] friends=GameObject.FindGameObjectsWithTag("friend");
		if(shootObjectTransform!=null && shootObjectTransform.parent.tag=="Player" && friends.Length==0){
			return;
		}

		if(Random.Range(0,100)<shootFriendPercentage){
			if(friends.Length==1){
				shootObjectTransform=friends[0].GetComponent<Friend>().shootTargetTransform;
			}else if(friends.Length==2){
				shootObjectTransform=friends[Random.Range(0,2)].GetComponent<Friend>().shootTargetTransform;
			}else{
				shootObjectTransform=thePlayerTransform;
			}
		}else{
			shootObjectTransform=thePlayerTransform;
		}

		Debug.Log(shootObjectTransform.parent.name+"  name");
		this.gameObject.SendMessage("ChangeShootTarget",shootObjectTransform,SendMessageOptions.DontRequireReceiver);

	}


	// Use this for initialization
	void Start () {
		InitVariable();
		enemyTime=0;
		// Random.Range with ints gives 7 to 11, so the first run phase lasts 3.5 to 5.5 seconds.
		runToTime=Random.Range(7,12)*1.0f/2;
		stopToTime=runToTime+0.1f;
		SetEnemy(nowLevel);

	}
	/// <summary>
	/// Example at level 15: lifeMulti is 0.5, stopTimeMax is 7.6, and oneShootTime is (1.7 - 0.15)
	/// * 1.5 = 2.325. fullLife is 287, hit percentage is 18, and damage is 16, because the int
	/// casts truncate. The (2 - lifeMulti) factor makes weaker tanks fire more slowly.
	/// </summary>
	public void SetEnemy(int wave){
		float lifeMulti=1;

		if(wave<4){
			lifeMulti=0.4f;
		}else if(wave>3 && wave<11){
			lifeMulti=0.4f;
		}else if(wave>10 && wave<21){
			lifeMulti=0.5f;
		}else if(wave>20 && wave <31){
			lifeMulti=0.5f;
		}else if(wave >30 && wave <41){
			lifeMulti=0.8f;
		}else if(wave >40){
			lifeMulti=1.1f;
		}


		stopTimeMax=8.5f-0.06f*nowLevel;
		oneShootTime=(1.7f-0.01f*nowLevel)*(2-lifeMulti);

		fullLife=(int)((500+nowLevel*5)*lifeMulti);
		life=fullLife;
		this.gameObject.GetComponent<EnemyDamageReceiver>().hitPoints=fullLife;
		
		this.gameObject.GetComponent<EnemyShoot>().SetHitPercentage((int)((30+nowLevel*0.5f)*lifeMulti));
		this.gameObject.GetComponent<EnemyShoot>().SetDamage((int)((30+nowLevel*0.2f)*lifeMulti));
	}



	/// <summary>
	/// The life bar receives the ratio from before the hit plus the hit's fraction of full life.
	/// Life is clamped at zero.
	/// </summary>
	void Hit(float cut){
		this.gameObject.audio.PlayOneShot(hitSound);
		Level.theLevel.SetEnemyLifeBar(life/fullLife,cut/fullLife,theLifeBarPosTransform);
		life-=cut;
		if(life<0){
			life=0;
		}
	}
	/// <summary>
	/// isDie stops Update, and the object is destroyed after 4 seconds.
	/// </summary>
	void Die(int damage){
		isDie=true;
		this.gameObject.audio.PlayOneShot(dieSound);
		Level.theLevel.AddScore(300);
		ShowScore("l4");
		mAgent.Stop();
		Destroy(this.gameObject,4);
		Level.theLevel.dieAEnemy(2);
	}
	void ShowScore(string name){
		ScoreLabel.theScoreLabel.Show(mTransform.position+new Vector3(0,1,0),name);
	}
	public void PlayerDie(){
		isPlayerDie=true;

	}
	void Shoot(){
		if(CanSeeTarget()){
			
			// theFireTime resets only on a visible shot, so once reloaded the tank retries every
			// frame.
			theFireTime=0;
			ShootTrue();
			
			
		}
	}

	/// <summary>
	/// A null target triggers a new target and a cycle reset, and returns false. Otherwise the
	/// target must lie within 30 degrees of the barrel direction in the XZ plane, with no
	/// blocksVision collider between the tank and the target.
	/// </summary>
	bool CanSeeTarget(){
		
		if(shootObjectTransform==null){
		
			ChangeShootObject();
			UpdateInit();
			return false;
		}

		bool isSee=false;
		
		Vector2 targetVector2=new Vector2(shootObjectTransform.position.x-theFirePositionTransform.position.x,shootObjectTransform.position.z-theFirePositionTransform.position.z);
		Vector2 myVector2=new Vector2(theFirePositionTransform.forward.x,theFirePositionTransform.forward.z);
		float angle=Vector2.Angle(targetVector2,myVector2);
		
		if(Mathf.Abs(angle)<30.0F){
			
			if(!Physics.Linecast(mTransform.position,shootObjectTransform.position,blocksVision)){
				isSee=true;
			}
		}
		return isSee;
		
	}
	
	
	public void ShootTrue() {
		
		if(CanSeeTarget())
		{
			SendMessage("Attack",true);
			shootEffect.GetComponent<EnemyGunEffect>().OneShow();
		}
		
	}	
	
	
	void Update () {
		if(isPlayerDie){
			return;
		}

		if(isDie){
			return;
		}
		// The timer stops growing once it reaches oneShootTime.
		if(theFireTime<oneShootTime){
			theFireTime+=Time.deltaTime;
		}


		enemyTime+=Time.deltaTime;
		if(enemyTime<runToTime){
			if(isRunFirstFrame){
				isRunFirstFrame=false;
				mAgent.SetDestination(des[Random.Range(0,des.Length)].transform.position);
				mAgent.speed=runSpeed;
				// The float overload is used, so at level 10 the stop phase lasts between 2.5 and
				// 8.4 seconds.
				stopToTime=runToTime+Random.Range(5,stopTimeMax*2+1)/2;
			}else{
				if(!isTurnedToPlayer && enemyTime>runToTime-timeToPlayer){
					isTurnedToPlayer=true;
					if(shootObjectTransform==null){
						ChangeShootObject();
						UpdateInit();
					}else if(shootObjectTransform.parent.tag=="Player"){
						mAgent.SetDestination(playerDirection.position);
					}else{
						mAgent.SetDestination(shootObjectTransform.position);
					}

				}


			}
		}else if(enemyTime<stopToTime){
			if(isStopFirstFrame){
  				isStopFirstFrame=false;
				isTurnedToPlayer=false;
				mAgent.Stop();
				
			}else{

				RotateTo();
				if(theFireTime>oneShootTime){
					Shoot();

				}



			}
		}else{
			// The stop phase is over, so the tank starts a new cycle and re-rolls its target.
			UpdateInit();
			ChangeShootObject();



			


		}

		
	}
	void UpdateInit(){
		enemyTime=0;
		isRunFirstFrame=true;
		isStopFirstFrame=true;
		isTurnedToPlayer=false;
		theFireTime=0;
		// Later run phases last 4.5 to 7 seconds, since the ints span 9 to 14.
		runToTime=Random.Range(9,15)*1.0f/2;
	}
	void FixedUpdate(){
		// This catches a target that was destroyed, for example a friend removed between frames.
		if(shootObjectTransform==null){
			Debug.Log("null");
			ChangeShootObject();
			UpdateInit();
		}

	}
	/// <summary>
	/// LookAt is used only to read the wanted yaw. The turn is then capped at mRotSpeed degrees per
	/// second, 120, with pitch and roll zeroed.
	/// </summary>
	void RotateTo() {
		Vector3 eulerAngles = mTransform.eulerAngles;
		mTransform.LookAt(shootObjectTransform);
		float moveAngle = mTransform.eulerAngles.y;
		float rotMax=mRotSpeed*Time.deltaTime;
		float angle=Mathf.MoveTowardsAngle(eulerAngles.y,moveAngle,rotMax);
		mTransform.eulerAngles = new Vector3(0,angle,0);
	}

}
