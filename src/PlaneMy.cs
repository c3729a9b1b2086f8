/*
 * Enemy aircraft. Start reads the current level, sets life, fire interval, hit chance, damage and
 * drop chance from it, and points the plane from its spawn toward the spawn's child named first.
 * Update moves the plane, retargets from friends to the player near z -16, triples its speed past
 * z -10 and fires on a timer. A new plane may also drop an enemy or a medikit at three points.
 * Beyond z 40 the plane is removed, and Level is asked for an old plane carrying the remaining
 * life. Each ShootTrue call starts a burst that FixedUpdate continues at 0.2, 0.4 and 0.6 seconds.
 */
using UnityEngine;

public class PlaneMy : MonoBehaviour {
	
	private float speed=15f;
	
	/// <summary>
	/// Percent chance that ChangeShootObject picks a friend over the player; Start forces it to
	/// 100, and Update sets it to 0 past z -16.
	/// </summary>
	private int shootFriendPercentage=60;
		
	private int fullLife=300;
	private float life=300;
	
	private int planeID;
	
	private Transform bornPos;
	
	private bool isPlaneSettd=false;
		
	private Vector3 direction;
	
	private float oneShootTime=1.1f;
	
	private int nowLevel=1;
	
	private bool isSpeedUp=false;
	
	
	/// <summary>
	/// flyPercentage is the chance that a drop point spawns anything; medicinePercentage is the
	/// share of those drops that are medikits, recomputed in SetEnemy.
	/// </summary>
	private int flyPercentage=80;
	
	private int medicinePercentage=30;//飞机是否空投血瓶
	
	private Transform thePlayerTransform;
	private Transform theLifeBarPosTransform;
	private Transform shootObjectTransform;
	
	public AudioClip dieSound;//死亡音效
	public AudioClip hitSound;//中弹音效
	
	public bool isOld;//历史遗留飞机
	
	private bool isChangedToPlayer=false;
	
	private float theTime=0f;
	
	private Transform mTransform;
	
	public GameObject explosion;
	
	public Transform explosinoPosition;
	
	public LayerMask blocksVision;
	
	public GameObject shootEffect;
	public GameObject shootEffect1;
	
	bool isDie=false;
	
	bool isFlyGenerated=false;
	bool isFlyGenerated1=false;
	bool isFlyGenerated2=false;
	
	public GameObject[] flyEnemy;
	public GameObject flyMedicine;
	
	public Transform[] flyPositions;
	
	
	bool isFireStart=false;
	private float fireTime=0;
	bool isSecondShooted=false;
	bool isThirdShooted=false;
	
	/// <summary>
	/// Must run before Start, because SetDirection reads bornPos. When isOld is set, SetEnemy keeps
	/// the life given here and passes it to EnemyDamageReceiver.
	/// </summary>
	public void SetPlane(int id,Transform born,int life1,bool isOld1){
		bornPos=born;
		planeID=id;
		
		life=life1;
		
		isPlaneSettd=true;
		
		isOld=isOld1;
	}
	
	/// <summary>
	/// Start passes the current level as wave. At level 15 the multiplier is 0.4, the fire interval
	/// (1.6-0.15)*1.6 = 2.32 s, fullLife 310*0.4 = 124, hit chance 28, damage (int)5.2 = 5 and
	/// medikit chance (int)42.5 = 42.
	/// </summary>
	public void SetEnemy(int wave){
		
		float lifeMulti=1f;
		int hitPercentage=70;
		
		// Waves 1 to 10 share 0.3; above 40 the multiplier rises past 1.
		if(wave<4){
			lifeMulti=0.3f;
		}
		else if(wave>3&&wave<11){
			
			lifeMulti=0.3f;
		}
		else if(wave>10&&wave<21){
			
			lifeMulti=0.4f;
		}
		else if(wave>20&&wave<31){
			
			lifeMulti=0.5f;
		}
		else if(wave>30&&wave<41){
			
			lifeMulti=0.7f;
		}
		else if(wave>40){
			
			
			lifeMulti=1.1f;
		}
		
		oneShootTime=(1.6f-0.01f*nowLevel)*(2f-lifeMulti);
		
		fullLife=(int)((250+nowLevel*4)*lifeMulti);
		if(!isOld){
			life=fullLife;
		
			gameObject.GetComponent<EnemyDamageReceiver>().hitPoints=fullLife;
		}else{
		
			gameObject.GetComponent<EnemyDamageReceiver>().hitPoints=life;
		}
		
		gameObject.GetComponent<EnemyShoot>().SetHitPercentage((int)(hitPercentage*lifeMulti));
		gameObject.GetComponent<EnemyShoot>().SetDamage((int)((10+nowLevel*0.2f)*lifeMulti));
		
		// This reaches 0 at level 100 and goes negative beyond it, so from then on no medikits
		// drop.
		medicinePercentage=(int)(50-nowLevel*0.5f);
		
	}
	
	
	private void SetDirection(){
		// Velocity is the unit vector toward the first waypoint times speed, 15 units per second
		// before the speed-up.
		direction=(bornPos.FindChild("first").position-bornPos.position).normalized*speed;
		
		mTransform.LookAt(bornPos.FindChild("first").position);
	}
	
	private void InitVariables(){
		
		mTransform=gameObject.transform;
		
		nowLevel=MyDefine.nowLevel;
		
		// Needs a Player-tagged object with a child named theTarget; that child is also the first
		// shoot target.
		thePlayerTransform=GameObject.FindGameObjectWithTag("Player").transform.FindChild("theTarget").transform;
		shootObjectTransform=thePlayerTransform;
		theLifeBarPosTransform=mTransform.FindChild("LifeBarPos").transform;
		
	}
	
	
	
	private void GenerateFly(int i){
		
		// Two rolls decide the drop: first an 80% chance of any drop, then the medikit chance.
		// Otherwise a random enemy from flyEnemy spawns and is added to Level's enemy counts.
		if(Random.Range(0,100)<flyPercentage){
			
			if(Random.Range(0,100)<medicinePercentage){
				
				Instantiate(flyMedicine,flyPositions[i].position,Quaternion.Euler(new Vector3(-90f,0f,0f)));
				
			}else{
				
				
				Instantiate(flyEnemy[Random.Range(0,flyEnemy.Length)],flyPositions[i].position,Quaternion.identity);
			
				Level.theLevel.enemyNumPersonNow++;
				Level.theLevel.enemyNumTotalNow++;
			}
			
		}
		
	}
	// Use this for initialization
	void Start () {
		
		InitVariables();
	
		SetEnemy(nowLevel);
		
		SetDirection();
		
		// With the chance at 100, Start aims at a friend whenever one or two exist.
		shootFriendPercentage=100;
		ChangeShootObject();
	}
	
	void FixedUpdate(){
		
		if(isFireStart){
			
			fireTime+=Time.deltaTime;
			
			if(!isSecondShooted&&fireTime>0.2f){
				
				ShootTrue(false);
				
				isSecondShooted=true;
			
			}
			
			if(!isThirdShooted&&fireTime>0.4f){
				
				ShootTrue(false);
				
				isThirdShooted=true;
			}
			
			if(fireTime>0.6f){
				
				// The closing shot of a burst can hit only when the current target's parent is
				// tagged Player.
				if(shootObjectTransform.parent.tag=="Player"){
				    ShootTrue(true);
				}else{
					ShootTrue(false);
				}
				
				fireTime=0f;
				
				isFireStart=false;			
				isSecondShooted=false;
				isThirdShooted=false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isDie)
			return;
		
		mTransform.position=mTransform.position+(direction*Time.deltaTime);
				
		// Flying off counts as an enemy death to Level, which is then asked for a replacement old
		// plane with the current life.
		if(mTransform.position.z>40){

			Destroy(gameObject);
			Level.theLevel.dieAEnemy(3);
			
 			Level.theLevel.GenerateAPlane(true,(int)life);
						
		}
		
		// With the chance at 0, ChangeShootObject ends on the player target either way.
		if(!isChangedToPlayer){
			if(mTransform.position.z>-16){
				
				shootFriendPercentage=0;
				ChangeShootObject();
				isChangedToPlayer=true;
			}
		}
		
		if(!isSpeedUp){
			if(mTransform.position.z>-10f){
				isSpeedUp=true;
				// Applied once, so 15 becomes 45 units per second.
				direction=direction*3f;
			}
		}
		
				
		theTime+=Time.deltaTime;
	
		if(theTime>oneShootTime){
			ShootTrue(true);
			theTime=0f;
		}
		
		
        // Old planes drop nothing; new ones roll once at each of z -12, -10 and -9.
        if(!isOld){
		    if(!isFlyGenerated){
			    if(mTransform.position.z>-12f){
				    GenerateFly(0);
				    isFlyGenerated=true;
			    }
		    }
		
		    if(!isFlyGenerated1){
			
			    if(mTransform.position.z>-10f){
				    GenerateFly(1);
				    isFlyGenerated1=true;
			    }
		    }
		    if(!isFlyGenerated2){
			
			    if(mTransform.position.z>-9f){
				    GenerateFly(2);
				    isFlyGenerated2=true;
			    }
		    }
        }
	}
	
	void ChangeShootObject(){
		
		GameObject[] friends=GameObject.FindGameObjectsWithTag("friend");
		
		// If the plane already aims at the player and no friends remain, nothing changes and no
		// message is sent.
		if(shootObjectTransform!=null
			&&shootObjectTransform.parent.tag=="Player"
			&&friends.Length==0)
			return;
		
		
		if(Random.Range(0,100)<shootFriendPercentage){
			
			// One friend is always chosen and one of two is picked at random; with none, or with
			// more than two, the player is the target.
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
		
		// Sent to every script on this object; DontRequireReceiver avoids an error when no script
		// handles it.
		gameObject.SendMessage("ChangeShootTarget",shootObjectTransform, SendMessageOptions.DontRequireReceiver);
		
	}
	
	//被击中
	void Hit(float cut){
		
		gameObject.audio.PlayOneShot(hitSound);
		
		// The bar gets the fraction before the hit and the fraction removed: 124 of 124 life hit
		// for 31 sends 1.0 and 0.25. Life is clamped at zero, and Hit never calls Die.
		Level.theLevel.SetEnemyLifeBar(life/fullLife,cut/fullLife,theLifeBarPosTransform);
				
		life-=cut;
		
		if(life<0){
			life=0;
		}
	}
	
	//死亡	
	void Die(int damage){
		
		//生成爆炸
		Instantiate(explosion,explosinoPosition.position,Quaternion.identity);
		
		// Gravity and a nose-down rotation drop the wreck during its last 0.1 s, and isDie stops
		// Update from moving it.
		mTransform.GetComponent<Rigidbody>().useGravity=true;
		
		mTransform.rotation=Quaternion.Euler(new Vector3(90f,0f,0f));
		
		gameObject.audio.PlayOneShot(dieSound);
		
		Level.theLevel.AddScore(400);
		
		ShowScore("l5");

		isDie=true;

		Destroy(gameObject,0.1f);
		
		Level.theLevel.dieAEnemy(3);

	}
	
	//得分后NGUI显示
	void ShowScore(string name){
	
		ScoreLabel.theScoreLabel.Show(mTransform.position+new Vector3(0f,1f,0f),name);
        
	}
	
	
	//锁住目标
	bool CanSeeTarget(){
		
		// A null or destroyed target forces the player as target, and this shot is skipped.
		if(shootObjectTransform==null){
			shootFriendPercentage=0;
			ChangeShootObject();
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// 发射
	/// </summary>
	/// <param name="isHit">设置发射是否击中目标</param>
	public void ShootTrue(bool isHit){
		
		isFireStart=true;
		
		if(CanSeeTarget()){
			SendMessage("Attack",isHit);
			shootEffect.GetComponent<EnemyGunEffect>().OneShow();
		}
	}
}
