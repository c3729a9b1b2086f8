/*
 * Drives one enemy soldier. After LandBeach, FixedUpdate steps it through a short table of
 * offsets, then reparents it and hands it to the NavMeshAgent. Update then loops a timed state
 * machine: run, crouch or stand and shoot, run again, crouch or stand and shoot again, then pick a
 * target and restart. Each phase ends at an absolute time on the enemyTime clock, set on the first
 * frame of the phase before it, and UpdateInit resets that clock and the first-frame flags.
 * SetEnemy scales life, fire rate and weapon stats from the level, and Hit and Die update the life
 * bar, score and death animation.
 */
using UnityEngine;
//自己的思路，用一个状态机来实现
//跑动超时，随机确定是跑动还是浏览，随机确定运动目标，随机跑动速度
//浏览周期计时，浏览时自动瞄准玩家或者朋友，进行射击行为。
//进入战场，自动跑动到场地中央。
//被击毙随机有三种动画。
public class EenmyPerson : MonoBehaviour {
	//玩家传送到战场的时间
	private const float timeToPlayer=1;
	//传送的动画个数
	private const int dirNum=9;
	/// <summary>
	/// Set by LandBeach. Until then FixedUpdate does not move the enemy, and Update stays idle
	/// because isJumpedToFloor remains false.
	/// </summary>
	[HideInInspector]
	public bool isLandBeach;
	//得到双方位置的目标点
	private GameObject[] des;
	//动作系统的代理。
	private NavMeshAgent mAgent;
	//敌人战斗过程的计时
	private float enemyTime;
	//时间参考，决定状态机运动
	private float runToTime;
	/// <summary>
	/// These are the absolute ends of phases two to four on the enemyTime clock. The +0.1 values
	/// from Start are overwritten when the phase before each one begins.
	/// </summary>
	private float crouchToTime;
	private float runToTime1;
	private float standToTime;
	
	private Animator mAnimator;
	private AnimatorStateInfo stateInforNext;
	//死亡时播放的音频
	public AudioClip dieSound;
	public AudioClip hitSound;
	//死亡的状态记录
	private bool isDie;
	/// <summary>
	/// Lets Update clear the three die bools only once after death.
	/// </summary>
	private bool isDieAniClosed;
	//射击开火时间的计时
	private float theFireTime;
	/// <summary>
	/// Copied from MyDefine.nowLevel in InitVariable and used by every SetEnemy formula.
	/// </summary>
	private int nowLevel;
	//玩家是否死亡的记录
	private bool isPlayerDie;
	
	/// <summary>
	/// Each phase does its setup (animation, destination, next phase end) on its first frame only,
	/// then runs its per-frame branch; UpdateInit sets all four flags true again.
	/// </summary>
	private bool isRunFirstFrame=true;
	private bool isCrouchFirstFrame=true;
	private bool isRun1FirstFrame=true;
	private bool isStandFirstFrame=true;
	//电脑射击友方角色的几率
	private int shootFriendPercentage=50;
	/// <summary>
	/// These are the upper bounds on the lengths of phases two and four, and SetEnemy lowers them
	/// as the level rises.
	/// </summary>
	private float crouchTimeMax=5;
	private float standTimeMax=7;
	private int mRotSpeed=120;
	private float oneShootTime=1.1f;
	private int fullLife=100;
	private float runSpeed=3.6f;
	private float life=100;
	public GameObject shootEffect;
	public LayerMask blocksVision;
	
	private Transform mTransform;
	private Transform thePlayerTransform;
	public Transform theFirePositionTransform;
	//让敌人朝向的角色的方向点
	private Transform playerDirection;
	private Transform shootObjectTransform;
	/// <summary>
	/// Marks that Shoot set the shoot bool, so the next Update clears it again and the bool lasts
	/// one frame.
	/// </summary>
	private bool shootOn;
	private bool isJumpedToFloor;
	private bool isTurnedToPlayer;
	//血条的显示
	private Transform theLifeBarPosTransform;
	/// <summary>
	/// Selects one of the six rows of dirNum offsets, so it must be 0 to 5.
	/// </summary>
	public int posId;
	private int frameNum;
	private int dirid;
	/// <summary>
	/// Read in order during the landing at index posId*dirNum+dirid.
	/// </summary>
	private Vector3[] directons=new Vector3[6*dirNum]{
		//中心点为（0，0，0）
		new Vector3(0,0.0028f,0),
		new Vector3(0,0.0024f,0),
		new Vector3(-0.0018f,0.0009f,0),
		new Vector3(-0.0034f,0.0004f,0),
		new Vector3(-0.0067f,-0.0007f,0),
		new Vector3(-0.0014f,-0.0029f,0),
		new Vector3(0,-0.0029f,0),
		new Vector3(0,-0.0044f,0),
		new Vector3(0,-0.0051f,0),
		//(1,0,0)
		new Vector3(0,0.0029f,0),
		new Vector3(0,0.0018f,0),
		new Vector3(0.0011f,0.0026f,0),
		new Vector3(0.0033f,0.0013f,0),
		new Vector3(0.0034f,-0.0008f,0),
		new Vector3(0.0039f,-0.0027f,0),
		new Vector3(0.0035f,-0.0044f,0),
		new Vector3(0.003f,-0.0043f,0),
		new Vector3(0,-0.0069f,0),
		//(-1,0,0)
		new Vector3(0,0.0018f,0),
		new Vector3(0,0.0018f,0),
		new Vector3(-0.0003f,0.0024f,0),
		new Vector3(-0.0018f,0.0006f,0),
		new Vector3(-0.0051f,0.0013f,0),
		new Vector3(-0.0035f,-0.0016f,0),
		new Vector3(-0.0025f,-0.0024f,0),
		new Vector3(-0.0014f,-0.004f,0),
		new Vector3(0,-0.009f,0),
		//(2,0,0)
		new Vector3(0,0.0023f,0),
		new Vector3(0.003f,0.0036f,0),
		new Vector3(0.0029f,0.0005f,0),
		new Vector3(0.0037f,-0.001f,0),
		new Vector3(0.0013f,-0.0015f,0),
		new Vector3(0.0015f,-0.0025f,0),
		new Vector3(0.0009f,-0.002f,0),
		new Vector3(0.0002f,-0.0059f,0),
		new Vector3(0,-0.0031f,0),
		//(-2,0,0)
		new Vector3(0,0.0025f,0),
		new Vector3(-0.0008f,0.002f,0),
		new Vector3(-0.0032f,0.0005f,0),
		new Vector3(-0.0027f,0.0008f,0), 
		new Vector3(-0.0042f,-0.0019f,0),
		new Vector3(-0.0036f,-0.0024f,0),
		new Vector3(-0.0008f,-0.0033f,0),
		new Vector3(-0.0005f,-0.0033f,0),
		new Vector3(0,-0.0051f,0),
		//(-3,0,0)
		new Vector3(-0.0012f,0.0023f,0),
		new Vector3(-0.0012f,0.0025f,0),
		new Vector3(-0.0021f,0.0012f,0),
		new Vector3(-0.0042f,-0.0007f,0),
		new Vector3(-0.0029f,-0.0023f,0),
		new Vector3(-0.0026f,-0.0027f,0),
		new Vector3(-0.0017f,-0.0044f,0),
		new Vector3(0,-0.0027f,0),
		new Vector3(0,-0.0043f,0),
	
	};
	
	/// <summary>
	/// Starts the landing: FixedUpdate begins applying the offset table, and the animator disabled
	/// in Start is switched on. The null check only logs.
	/// </summary>
	public void LandBeach(){
		isLandBeach=true;
		if(des==null){
			Debug.Log("des is null");
		}
		mAnimator.enabled=true;
		
	}
	private void InitDes(){
		des=GameObject.FindGameObjectsWithTag("persondes");
	}
	/// <summary>
	/// Looks up the scene objects this enemy depends on: the Player's child theTarget, the
	/// persondes points, the shootdirection marker and its own LifeBarPos child. If any is missing,
	/// the transform access throws. The player target becomes the first shooting target.
	/// </summary>
	private void InitVariable(){
		mTransform=this.gameObject.transform;
		//在这里取得玩家位置信息
		thePlayerTransform=GameObject.FindGameObjectWithTag("Player").transform.FindChild("theTarget").transform;
		nowLevel=MyDefine.nowLevel;
		mAnimator=GetComponent<Animator>();
		mAgent=this.gameObject.GetComponent<NavMeshAgent>();
		InitDes();
		mAnimator=GetComponent<Animator>();
		
		//增加血滴的偏移量。
		theLifeBarPosTransform=mTransform.FindChild("LifeBarPos").transform;
		shootObjectTransform=thePlayerTransform;
		playerDirection=GameObject.FindGameObjectWithTag("shootdirection").transform;
	}
	void Start () {
		//初始化部分变量
		InitVariable();
		enemyTime=0;
		// Integer Random.Range excludes its upper bound, so the first run lasts 7 to 11 halved,
		// 3.5 to 5.5 seconds.
		runToTime=Random.Range(7,12)/2.0f;
		crouchToTime=runToTime+0.1f;
		runToTime1=crouchToTime+0.1f;
		standToTime=runToTime1+0.1f;
		// Agent and animator stay off until the landing, so the agent does not steer the enemy
		// during the offset moves.
		mAgent.enabled=false;
		mAnimator.enabled=false;
		SetEnemy(nowLevel);
		//初始化级别。
	}
	//根据电脑出场的轮次设定敌人的属性。
	public void SetEnemy(int wave){
		float lifeMulti=1;
		int hitP=50;
		
		// lifeMulti scales life, hit chance, damage and fire interval. For example, wave 45 at
		// level 45 gives fullLife (int)(145*1.2)=174 and oneShootTime (1.6-0.45)*0.8=0.92s.
		if(wave<4){
			lifeMulti=0.4f;
		}else if(wave>3 && wave<11){
			lifeMulti=0.4f;
		}else if(wave>10 && wave<21){
			lifeMulti=0.5f;
		}else if(wave>20  && wave<31){
			lifeMulti=0.5f;
		}else if(wave>30  && wave<41){
			lifeMulti=0.8f;
		}else if(wave>40){
			lifeMulti=1.2f;
		}
		// At level 5 (lifeMulti 0.4): crouchTimeMax 8.2, oneShootTime 1.55*1.6=2.48s, fullLife
		// (int)(105*0.4)=42, hit chance (int)(50*0.4)=20, damage (int)(16*0.4)=6.
		crouchTimeMax=8.5f-0.06f*nowLevel;
		standTimeMax=9f-0.06f*nowLevel;
		oneShootTime=(1.6f-0.01f*nowLevel)*(2-lifeMulti);
		mRotSpeed=120+nowLevel;
		fullLife=(int)((100+nowLevel)*lifeMulti);
		life=fullLife;
		
		
		// Requires EnemyDamageReceiver and EnemyShoot on the same object; their hit points and
		// weapon stats follow the same multiplier.
		this.gameObject.GetComponent<EnemyDamageReceiver>().hitPoints=fullLife;
		this.gameObject.GetComponent<EnemyShoot>().SetHitPercentage((int)(hitP*lifeMulti));
		this.gameObject.GetComponent<EnemyShoot>().SetDamage((int)((15+nowLevel*0.2f)*lifeMulti));		
	}
	private void Hit(float cut){
		this.gameObject.audio.PlayOneShot(hitSound);
		// The bar gets the life fraction before the hit and the fraction removed. Life 60 of 100
		// and cut 30 give 0.6 and 0.3, leaving 30.
		Level.theLevel.SetEnemyLifeBar(life/fullLife,cut/fullLife,theLifeBarPosTransform);
		life-=cut;
		if(life<0){
			life=0;
		}
	}
	private void Die(int damage){
		isDie=true;
		this.gameObject.audio.PlayOneShot(dieSound);	
		// Damage above 1000 gives 150 points and the l3 label (+150$); anything else gives 100 and
		// l1 (+100$).
		if(damage>1000){
			Level.theLevel.AddScore(150);
			ShowScore("l3");
		}else{
			Level.theLevel.AddScore(100);
			ShowScore("l1");
		}
		// standDie1 has a 1 in 3 chance, and a second roll splits the rest evenly, so standDie2
		// and standDie3 also get 1 in 3 each.
		if(Random.Range(0,3)==0){
			mAnimator.Play("standDie1");
		}else if(Random.Range(0,2)==0){
			mAnimator.Play("standDie2");
		}else{
			mAnimator.Play("standDie3");
		}
		mAgent.Stop();
		Level.theLevel.dieAEnemy(1);
		// The object is removed after five seconds; meanwhile Update returns early because isDie
		// is set.
		GameObject.Destroy(this.gameObject,5.0f);
		
	}
	private void ShowScore(string name){
		ScoreLabel.theScoreLabel.Show(mTransform.position+new Vector3(0,1,0),name);
	}
	public void PlayerDie(){
		isPlayerDie=true;
	}
	//开火的权限
	void Shoot ()
	{
		// Fires only when the target is in view. Shoot sets the shoot bool and plays the pose's
		// clip, shootOn makes the next Update clear the bool, and resetting theFireTime makes the
		// next shot wait oneShootTime.
		if(CanSeeTarget()){
			mAnimator.SetBool("shoot",true);
			if(mAnimator.GetBool("crouch")){
				mAnimator.Play("crouchShoot");
			}else{
				mAnimator.Play("standShoot");
			}
			shootOn=true;
			theFireTime=0;
		}
	}
	//视野设定
	bool CanSeeTarget ()
	{
		// A null or destroyed target triggers a new target pick and a restart of the whole state
		// machine.
		if(shootObjectTransform==null){
			ChangeShootObject();
			UpdateInit();
			return false;
		}
		bool can=false;
		// Only horizontal directions (x and z) count. The target must lie within 25 degrees of the
		// fire point's forward, with no blocksVision collider between this enemy and the target.
		Vector2 tar=new Vector2(shootObjectTransform.position.x-theFirePositionTransform.position.x,shootObjectTransform.position.z-theFirePositionTransform.position.z);
		Vector2 dir=new Vector2(theFirePositionTransform.forward.x,theFirePositionTransform.forward.z);
		float ang=Vector2.Angle(tar,dir);
		//有障碍物不能射击。
		if(Mathf.Abs(ang)<25 && !Physics.Linecast(mTransform.position,shootObjectTransform.position,blocksVision)){
			can= true;
		}
		return can;
	}
	//射击动画播放过程中杀死玩家
	public void ShootTrue(){
		
		// Checks visibility again at the moment of the shot, sends Attack with true to this
		// object's components and flashes the muzzle effect; ShootFalse differs only in passing
		// false.
		if (CanSeeTarget()){
			this.SendMessage("Attack",true);
			shootEffect.GetComponent<EnemyGunEffect>().OneShow();
		}
	}
	public void ShootFalse(){
		
		if (CanSeeTarget()){
			this.SendMessage("Attack",false);
			shootEffect.GetComponent<EnemyGunEffect>().OneShow();
		}
	}
	void Update(){
		// Nothing runs until the landing finishes. After the player dies, Update only keeps the
		// shoot bool off; after this enemy dies, it clears the die bools once and stops.
		if(isJumpedToFloor){
			//如果玩家死亡的话。
			if(isPlayerDie){
				mAnimator.SetBool("shoot",false);
				return;
			}
			if(isDie){
				if(!isDieAniClosed){
					mAnimator.SetBool("die1",false);
					mAnimator.SetBool("die2",false);
					mAnimator.SetBool("die3",false);
					isDieAniClosed=true;
				}
				return;
			}
			//射击动画开启就关闭
			if(shootOn){
				mAnimator.SetBool("shoot",false);
				shootOn=false;
			}
			
			// The timer stops growing once it passes oneShootTime, so a ready shot waits only for
			// an idle phase and a visible target.
			if(theFireTime<oneShootTime){
				theFireTime+=Time.deltaTime;
			}
			//两套动画控制系统的计时
			enemyTime+=Time.deltaTime;
			//动画系统的第一次状态切换
			if(enemyTime<runToTime){
				if(isRunFirstFrame){
					isRunFirstFrame=false;
					mAnimator.SetBool("run",true);
					mAnimator.SetBool("stand",false);
					mAnimator.SetBool("crouch",false);
					mAnimator.Play("run");
					mAgent.SetDestination(des[Random.Range(0,des.Length)].transform.position);
					//跑动速度的调整
					mAgent.speed=runSpeed;
					// Float Random.Range makes phase two last from 2.5s up to crouchTimeMax+0.5s.
					// At level 10, crouchTimeMax is 7.9, giving 2.5 to 8.4s.
					crouchToTime=runToTime+Random.Range(5,crouchTimeMax*2+1)/2.0f;
					
					
				}else{
					//跑动时造苙转向
					if(!isTurnedToPlayer && enemyTime>runToTime-timeToPlayer){
						isTurnedToPlayer=true;
						//切换目标,以保证射击目标的存在
						if(shootObjectTransform==null){
							ChangeShootObject();
							UpdateInit();
						}else{
							if(shootObjectTransform.parent.tag=="Player"){
								mAgent.SetDestination(playerDirection.position);
							}else{
								mAgent.SetDestination(shootObjectTransform.position);
							}
						}
					}	
				}
				
			//第二次状态切换
			}else if(enemyTime<crouchToTime){
				//造苙和运动的第一帧开关
				if(isCrouchFirstFrame){
					isCrouchFirstFrame=false;
					isTurnedToPlayer=false;
					// Either pose gets a phase three of 6 to 11 halved, 3 to 5.5 seconds.
					if(Random.Range(0,2)==1){
						mAgent.Stop();
						mAnimator.SetBool("crouch",false);
						mAnimator.SetBool("run",false);
						mAnimator.SetBool("stand",true);
						mAnimator.Play("standIdle");
						runToTime1=crouchToTime+Random.Range(6,12)/2.0f;
					}else{
						mAgent.Stop();
						mAnimator.SetBool("crouch",true);
						mAnimator.SetBool("run",false);
						mAnimator.SetBool("stand",false);
						mAnimator.Play("crouchIdle");
						runToTime1=crouchToTime+Random.Range(6,12)/2.0f;
					}
				}else{
					//这个阶段调整敌人的射击位置
					RotateTo();
					//造苙射击
					if(theFireTime>oneShootTime){
						Shoot();	
					}
				}
			//第三次状态切换
			}else if(enemyTime<runToTime1){
				if(isRun1FirstFrame){
					isRun1FirstFrame=false;
					mAnimator.SetBool("run",true);
					mAnimator.SetBool("crouch",false);
					mAnimator.SetBool("stand",false);
					mAnimator.Play("run");
					mAgent.speed=runSpeed;
					mAgent.SetDestination(des[Random.Range(0,des.Length)].transform.position);
					// Phase four lasts from 2.5s up to standTimeMax+0.5s; at level 10 that is 2.5
					// to 8.9s.
					standToTime=runToTime1+Random.Range(5,standTimeMax*2+1)/2.0f;
				}else{
					if(!isTurnedToPlayer && enemyTime>runToTime1-timeToPlayer){
						isTurnedToPlayer=true;
						//切换目标,以保证射击目标的存在
						if(shootObjectTransform==null){
							ChangeShootObject();
							UpdateInit();
						}else{
							
							if(shootObjectTransform.parent.tag=="Player"){
								mAgent.SetDestination(playerDirection.position);
							}else{
								mAgent.SetDestination(shootObjectTransform.position);
							}
						}
					}
				}
			}else if(enemyTime<standToTime){
				if(isStandFirstFrame){
					isStandFirstFrame=false;
					isTurnedToPlayer=false;
					if(Random.Range(0,2)==1){
						mAgent.Stop();
						mAnimator.SetBool("crouch",true);
						mAnimator.SetBool("run",false);
						mAnimator.SetBool("stand",false);
						mAnimator.Play("crouchIdle");
					}else{
						mAgent.Stop();
						mAnimator.SetBool("stand",true);
						mAnimator.SetBool("run",false);
						mAnimator.SetBool("crouch",false);
						mAnimator.Play("standIdle");
					}
				}else{
					//这个阶段调整敌人的射击位置
					RotateTo();
					//造苙射击
					if(theFireTime>oneShootTime){
						Shoot();	
					}
				}
			}else{
				// After phase four, picks a target, which may change, and restarts from phase one.
				ChangeShootObject();
				UpdateInit();
			}
		}
		
	}
	//状态的重置
	private void UpdateInit(){
		// Only runToTime needs a new value here, 3 to 5.5s; the later phase ends are set again on
		// each phase's first frame. A zero fire timer means the first shot waits a full
		// oneShootTime.
		enemyTime=0;
		isRunFirstFrame=true;
		isCrouchFirstFrame=true;
		isRun1FirstFrame=true;
		isStandFirstFrame=true;
		isTurnedToPlayer=false;
		theFireTime=0;
		runToTime=Random.Range(6,12)/2.0f;
	}
	
	void FixedUpdate() {
		//传送造苙动画的播放
		if(!isJumpedToFloor && isLandBeach){
			frameNum++;//2帧设置一个位置
			// Every second physics step adds the next offset from this enemy's row. After the
			// ninth move, 18 steps in, the enemy joins the personParent object and the agent takes
			// over.
			if((frameNum)%2==0){
				mTransform.localPosition=mTransform.localPosition+directons[posId*dirNum+dirid];
				dirid++;
				if(dirid==dirNum){
					this.gameObject.transform.parent=GameObject.FindGameObjectWithTag("personParent").transform;
					mAgent.enabled=true;
					isJumpedToFloor=true;
				}
			}
		}
		//安全性檢查
		if(shootObjectTransform==null){
			ChangeShootObject();
			UpdateInit();
		}
	}
	//要打击的目标的切换，每次状态机结束后，一个朋友，两个朋友，对象是不同的
	private void ChangeShootObject(){
		//异常处理，当游戏场景里没有朋友角色的时候必须打击玩家
		GameObject[] friends=GameObject.FindGameObjectsWithTag("friend");
		//当前目标是玩家。不切换。
		if(shootObjectTransform !=null && shootObjectTransform.parent.tag=="Player" && friends.Length==0){
			return;
		}
		// With shootFriendPercentage at 50, half of the rolls pick a friend's
		// shootTargetTransform, chosen at random when there are two. With zero or more than two
		// friends, the Player is chosen anyway.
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
		// Tells other components on this object about the new target; the call is allowed to have
		// no receiver.
		this.gameObject.SendMessage("ChangeShootTarget",shootObjectTransform,SendMessageOptions.DontRequireReceiver);
	}
	//朝向射击目标的方向。ｙ方向。
	private void RotateTo(){
		// LookAt only reads the target's yaw. The rotation is then set to turn at most
		// mRotSpeed*deltaTime degrees from the old yaw, with pitch and roll zero. At level 10, 130
		// degrees a second and a 0.02s frame give 2.6 degrees.
		Vector3 mRot=mTransform.eulerAngles;
		mTransform.LookAt(shootObjectTransform);
		float targetrot=mTransform.eulerAngles.y;
		float rot1=mRotSpeed*Time.deltaTime;
		float rot=Mathf.MoveTowardsAngle(mRot.y,targetrot,rot1);
		mTransform.eulerAngles=new Vector3(0,rot,0);		
	}
}
