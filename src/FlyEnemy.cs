/*
 * Drives an enemy that falls from above and then fights on a nav mesh. FixedUpdate moves it down
 * until it lands, and LandBeach then turns its Animator and NavMeshAgent back on. Update then
 * loops a timed cycle on one clock: run to a random "persondes" point, stop and shoot, run again,
 * stop and shoot, then pick a new target and restart through UpdateInit. SetEnemy scales the stats
 * from the level and pushes hit points, hit percentage and damage to EnemyDamageReceiver and
 * EnemyShoot. Shots go out only while CanSeeTarget finds the target in a 30-degree cone with a
 * clear line.
 */
using UnityEngine;
public class FlyEnemy : MonoBehaviour {

    /// <summary>
    /// Seconds before the end of each run phase at which the agent is sent once toward the shoot
    /// target.
    /// </summary>
    const float timeToPlayer = 1;

    [HideInInspector]
    public bool isJumpedToFloor = false;

    /// <summary>
    /// Objects tagged "persondes". This must hold at least one object, because each run phase
    /// indexes it with Random.Range(0, des.Length).
    /// </summary>
    GameObject[] des;
    NavMeshAgent mAgent;
    float enemyTime;
    /// <summary>
    /// These flags let each phase's setup run only on its first frame in a cycle. UpdateInit sets
    /// them all back to true.
    /// </summary>
    bool isRunFirstFrame = true, isCrouchFirstFrame = true, isRun1FirstFrame = true, isStandFirstFrame = true;
    /// <summary>
    /// These are the phase ends on the enemyTime clock. Each one is cumulative and is rewritten
    /// when the phase before it starts. Start gives runToTime 3.5–5.5 s, because the int
    /// Random.Range(7, 12) yields 7..11 and that is halved.
    /// </summary>
    float runToTime, crouchToTime, runToTime1, standToTime;

    Animator mAnimator;
    AnimatorStateInfo stateInfo, stateInforNext;

    /// <summary>
    /// Chance, in percent, that ChangeShootObject aims at a friend instead of the player.
    /// </summary>
    int shootFriendPercentage = 50;
    /// <summary>
    /// SetEnemy overwrites these defaults from the level. runSpeed and shootFriendPercentage keep
    /// the values set here.
    /// </summary>
    float crouchTimeMax = 5;
    float standTimeMax = 7;
    int mRotSpeed = 120;
    float oneShootTime = 1.1f;
    int fullLife = 100;
    float runSpeed = 3.6f;
    float life = 100;

    public AudioClip dieSound;
    public AudioClip hitSound;

    bool isDie = false, isDieAniClosed = false;

    public GameObject shootEffect;
    public LayerMask blocksVision;


    Transform mTransform;
    Transform thePlayerTransform;
    public Transform theFirePositionTransform;
    Transform playerDirection;
    Transform shootObjectTransform;


    /// <summary>
    /// Shoot sets this, and the next Update clears it.
    /// </summary>
    bool shootOn;

    /// <summary>
    /// This counts up toward oneShootTime and is reset to 0 by each shot, so it sets the minimum
    /// gap between shots.
    /// </summary>
    float theFireTime;


    /// <summary>
    /// Fall velocity, in units per second, applied in FixedUpdate before landing.
    /// </summary>
    Vector3 downSpeed = new Vector3(0, -4, 0);

    int nowLevel;

    bool isPlayerDie;
    bool isTurnedToPlayer;

    Transform theLifeBarPosTransform;

    /// <summary>
    /// FixedUpdate runs this once, on landing. It turns on the components that Start turned off, so
    /// neither path finding nor animation runs during the fall, and it then removes the child
    /// "Enemy_fly".
    /// </summary>
    public void LandBeach() {

        if (des == null) {
            Debug.Log ("des is null");
        }
        mAnimator.enabled = true;
        mAgent.enabled = true;
        Destroy(gameObject.transform.FindChild("Enemy_fly").gameObject);
    }

    void InitDes() {
        des = GameObject.FindGameObjectsWithTag("persondes");
    }

    void InitVariable() {
        mTransform = gameObject.transform;
        thePlayerTransform = GameObject.FindGameObjectWithTag("Player").transform.FindChild("theTarget").transform;
        nowLevel = MyDefine.nowLevel;

        mAnimator = GetComponent<Animator>();
        mAgent = gameObject.GetComponent<NavMeshAgent>();
        InitDes();
        mAnimator = GetComponent<Animator>();

        theLifeBarPosTransform = mTransform.FindChild("LifeBarPos").transform;
        shootObjectTransform = thePlayerTransform;

        // When the target belongs to the player, the turn step at the end of a run steers toward
        // this object instead.
        playerDirection = GameObject.FindGameObjectWithTag("shootdirection").transform;
    }

    void Start() {
        // InitVariable must come first, since the lines below use the cached agent, animator and
        // level.
        InitVariable();

        enemyTime = 0;
        runToTime = Random.Range(7, 12) / 2.0f;
        crouchToTime = runToTime + 0.1f;
        runToTime1 = crouchToTime + 0.1f;
        standToTime = runToTime1 + 0.1f;

        // Both stay off until LandBeach, so the falling object is moved only by FixedUpdate.
        mAgent.enabled = false;
        mAnimator.enabled = false;
        SetEnemy(nowLevel);

    }


    /// <summary>
    /// Only the multiplier lifeMulti uses the wave argument; every other stat reads nowLevel.
    /// Example at level 20: lifeMulti 0.5, crouchTimeMax 7.3, oneShootTime (1.6 - 0.2) * 1.5 = 2.1 s,
    /// fullLife (int)(120 * 0.5) = 60.
    /// </summary>
    public void SetEnemy(int wave) {

        float lifeMulti = 1;

        // Together the bands cover every integer, so the starting value 1 is always replaced.
        if (wave < 4) {
            lifeMulti = 0.4f;

        } else if (wave > 3 && wave < 11) {
            lifeMulti = 0.4f;
        } else if (wave > 10 && wave < 21) {
            lifeMulti = 0.5f;
        } else if (wave > 20 && wave < 31) {
            lifeMulti = 0.5f;
        } else if (wave > 30 && wave < 41) {
            lifeMulti = 0.7f;
        } else if (wave > 40) {
            lifeMulti = 1.1f;
        }

        // These cap the random length of the two stop phases. At level 10 they are 7.9 and 8.4.
        crouchTimeMax = 8.5f - 0.06f * nowLevel;
        standTimeMax = 9 - 0.06f * nowLevel;

        // A lower lifeMulti lengthens the gap between shots. At level 1 with lifeMulti 0.4,
        // (1.59) * 1.6 ≈ 2.54 s.
        oneShootTime = (1.6f - 0.01f * nowLevel) * (2 - lifeMulti);

        mRotSpeed = 120 + nowLevel;

        // At level 1 with lifeMulti 0.4, this gives (int)(101 * 0.4) = 40 hit points.
        fullLife = (int)((100 + nowLevel) * lifeMulti);
        life = fullLife;

        gameObject.GetComponent<EnemyDamageReceiver>().hitPoints = fullLife;
        // At level 1 with lifeMulti 0.4, the hit percentage is (int)(20.5 * 0.4) = 8 and the
        // damage is (int)(6.2 * 0.4) = 2.
        gameObject.GetComponent<EnemyShoot>().SetHitPercentage((int)((20 + nowLevel * 0.5f) * lifeMulti));
        gameObject.GetComponent<EnemyShoot>().SetDamage((int)((6 + nowLevel * 0.2f) * lifeMulti));

    }

    /// <summary>
    /// The life bar gets the share of life before the hit and the share this hit removes, and only
    /// then is life reduced. For example, with life 40 of 40 and cut 10, the bar gets 1.0 and 0.25,
    /// and life becomes 30. Life is clamped at 0.
    /// </summary>
    void Hit(float cut) {
        gameObject.audio.PlayOneShot(hitSound);

        Level.theLevel.SetEnemyLifeBar(life / fullLife, cut / fullLife, theLifeBarPosTransform);

        life -= cut;
        if (life < 0) {
            life = 0;
        }

    }
    /// <summary>
    /// isDie stops all behaviour in Update. Damage above 1000 scores 150 with label "l3", and
    /// anything lower scores 100 with label "l1".
    /// </summary>
    void Die(int damage) {


        isDie = true;
        gameObject.audio.PlayOneShot(dieSound);

        if (damage > 1000) {
            Level.theLevel.AddScore(150);
            ShowScore("l3");

        } else {
            Level.theLevel.AddScore(100);
            ShowScore("l1");
        }





        // The first test succeeds one time in three, and the second splits the rest in half, so
        // each death animation plays one time in three.
        if (Random.Range(0, 3) == 0) {
            mAnimator.Play("standDie1");
        } else if (Random.Range(0, 2) == 0) {
            mAnimator.Play("standDie2");
        } else {
            mAnimator.Play("standDie3");
        }

        mAgent.Stop();

        // The object is destroyed 4 s later, which leaves time for the death animation.
        Destroy(gameObject, 4.0f);

        Level.theLevel.dieAEnemy(1);
    }

    void ShowScore(string name) {
        ScoreLabel.theScoreLabel.Show(mTransform.position + new Vector3(0, 1, 0), name);
    }

    public void PlayerDie() {
        isPlayerDie = true;
    }

    /// <summary>
    /// This starts only the animation and resets the fire timer. ShootTrue and ShootFalse send the
    /// actual attack.
    /// </summary>
    void Shoot() {
        if (CanSeeTarget()) {
            mAnimator.SetBool("shoot", true);
            if (mAnimator.GetBool("crouch")) {
                mAnimator.Play("crouchShoot");
            } else {
                mAnimator.Play("standShoot");
            }
            shootOn = true;
            theFireTime = 0;

        }
    }


    /// <summary>
    /// If the target is gone, this picks a new one, restarts the cycle and reports false. Otherwise
    /// it measures the angle on the horizontal plane between the gun's forward and the direction to
    /// the target. The ray for line of sight starts at the enemy's own position, not at the gun. A
    /// target 20° off the gun axis with nothing on blocksVision in between passes.
    /// </summary>
    bool CanSeeTarget() {
        if (shootObjectTransform == null) {
            ChangeShootObject();
            UpdateInit();
            return false;
        }

        bool result = false;
        Vector2 dirv2 = new Vector2(shootObjectTransform.position.x - theFirePositionTransform.position.x,
                              shootObjectTransform.position.z - theFirePositionTransform.position.z);
        Vector2 forwardv2 = new Vector2(theFirePositionTransform.forward.x, theFirePositionTransform.forward.z);
        float angle_Y = Vector2.Angle(dirv2, forwardv2);

        if (Mathf.Abs(angle_Y) < 30 && !Physics.Linecast(mTransform.position, shootObjectTransform.position, blocksVision)) {
            result = true;
        }


        return result;
    }




    /// <summary>
    /// This sends "Attack" with true to this object's components and shows the muzzle effect, but
    /// only if the target is still visible at that moment.
    /// </summary>
    public void ShootTrue() {
        if (CanSeeTarget()) {
            SendMessage("Attack", true);
            shootEffect.GetComponent<EnemyGunEffect>().OneShow();
        }
    }

    /// <summary>
    /// This does the same as ShootTrue but sends false with "Attack".
    /// </summary>
    public void ShootFalse() {
        if (CanSeeTarget()) {
            SendMessage("Attack", false);
            shootEffect.GetComponent<EnemyGunEffect>().OneShow();
        }
    }

    /// <summary>
    /// Until landing, this does nothing. After the player dies or this enemy dies, it returns early
    /// every frame.
    /// </summary>
    void Update() {
        if (isJumpedToFloor) {
            if (isPlayerDie) {
                mAnimator.SetBool("shoot", false);
                return;
            }

            if (isDie) {
                // The three die flags are cleared only once, and the enemy then stays inert until
                // it is destroyed.
                if (!isDieAniClosed) {
                    mAnimator.SetBool("die1", false);
                    mAnimator.SetBool("die2", false);
                    mAnimator.SetBool("die3", false);
                    isDieAniClosed = true;
                }
                return;
            }

            stateInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
            // On the frame after Shoot, the "shoot" flag is cleared only if a shoot state has
            // already begun. shootOn is cleared either way.
            if (shootOn) {
                if (stateInfo.IsName("Base Layer.crouchShoot") || stateInfo.IsName("Base Layer.standShoot")) {
                    mAnimator.SetBool("shoot", false);
                }
                shootOn = false;
            }

            // The check comes before the add, so the timer stops just above oneShootTime. That
            // satisfies the strict > test in the stop phases.
            if (theFireTime < oneShootTime) {
                theFireTime += Time.deltaTime;
            }
            enemyTime += Time.deltaTime;

            // The phases are run [0, runToTime), stop [runToTime, crouchToTime), run
            // [crouchToTime, runToTime1) and stop [runToTime1, standToTime), and then the cycle
            // resets.
            if (enemyTime < runToTime) {
                if (isRunFirstFrame) {
                    isRunFirstFrame = false;
                    mAnimator.SetBool("run", true);
                    mAnimator.SetBool("stand", false);
                    mAnimator.SetBool("crouch", false);
                    mAnimator.Play("run");
                    mAgent.SetDestination(des[Random.Range(0, des.Length)].transform.position);
                    mAgent.speed = runSpeed;
                    // crouchTimeMax is a float, so this uses the float Random.Range. At level 1,
                    // with crouchTimeMax 8.44, the stop lasts 2.5–8.94 s.
                    crouchToTime = runToTime + Random.Range(5, crouchTimeMax * 2 + 1) / 2.0f;



                } else if (!isTurnedToPlayer && enemyTime > runToTime - timeToPlayer) {
                    isTurnedToPlayer = true;
                    if (shootObjectTransform == null) {
                        ChangeShootObject();
                        UpdateInit();
                    } else if (shootObjectTransform.parent.tag == "Player") {
                        mAgent.SetDestination(playerDirection.position);
                    } else {
                        mAgent.SetDestination(shootObjectTransform.position);
                    }

                }

            } else if (enemyTime < crouchToTime) {
                if (isCrouchFirstFrame) {
                    
                    isCrouchFirstFrame = false;

                    // This is cleared here so the next run phase can turn toward the target again.
                    isTurnedToPlayer = false;



                    // The enemy stands or crouches, each half the time. The next run starts 3–5.5
                    // s later, because the int range 6..11 is halved.
                    if (Random.Range(0, 2) == 1) {
                        mAgent.Stop();
                        mAnimator.SetBool("crouch", false);
                        mAnimator.SetBool("run", false);
                        mAnimator.SetBool("stand", true);
                        mAnimator.Play("standIdle");
                        runToTime1 = crouchToTime + Random.Range(6, 12) / 2.0f;
                    } else {
                        mAgent.Stop();
                        mAnimator.SetBool("crouch", true);
                        mAnimator.SetBool("run", false);
                        mAnimator.SetBool("stand", false);
                        mAnimator.Play("crouchIdle");
                        runToTime1 = crouchToTime + Random.Range(6, 12) / 2.0f;
                    }

                } else {
                    if (theFireTime > oneShootTime) {
                        Shoot();
                    }
                }
            } else if (enemyTime < runToTime1) {
                if (isRun1FirstFrame) {
                    isRun1FirstFrame = false;
                    mAnimator.SetBool("run", true);
                    mAnimator.SetBool("crouch", false);
                    mAnimator.SetBool("stand", false);
                    mAnimator.Play("run");
                    mAgent.speed = runSpeed;
                    mAgent.SetDestination(des[Random.Range(0, des.Length)].transform.position);
                    // The second stop lasts between 2.5 s and (standTimeMax * 2 + 1) / 2 s.
                    standToTime = runToTime1 + Random.Range(5, standTimeMax * 2 + 1) / 2.0f;

                } else if (!isTurnedToPlayer && enemyTime > runToTime1 - timeToPlayer) {
                    isTurnedToPlayer = true;
                    if (shootObjectTransform == null) {
                        ChangeShootObject();
                        UpdateInit();
                    } else if (shootObjectTransform.parent.tag == "Player") {
                        mAgent.SetDestination(playerDirection.position);
                    } else {
                        mAgent.SetDestination(shootObjectTransform.position);
                    }
                }

            } else if (enemyTime < standToTime) {
                if (isStandFirstFrame) {
                    
                    isStandFirstFrame = false;

                    isTurnedToPlayer = false;

                    if (Random.Range(0, 2) == 1) {
                        mAgent.Stop();
                        mAnimator.SetBool("crouch", true);
                        mAnimator.SetBool("run", false);
                        mAnimator.SetBool("stand", false);
                        mAnimator.Play("crouchIdle");

                    } else {
                        mAgent.Stop();
                        mAnimator.SetBool("stand", true);
                        mAnimator.SetBool("run", false);
                        mAnimator.SetBool("crouch", false);
                        mAnimator.Play("standIdle");

                    }
                } else {
                    if (theFireTime > oneShootTime) {

                        Shoot();
                    }
                }
            } else {

                // The cycle is over, so this picks a target again and restarts the clock.
                ChangeShootObject();
                UpdateInit();
            }
        }
    }

    /// <summary>
    /// Only runToTime is drawn here. Each later phase end is drawn when the phase before it starts.
    /// </summary>
    void UpdateInit() {

        enemyTime = 0;

        isRunFirstFrame = true;
        isCrouchFirstFrame = true;
        isRun1FirstFrame = true;
        isStandFirstFrame = true;

        isTurnedToPlayer = false;

        theFireTime = 0;
        runToTime = Random.Range(6, 12) / 2.0f;

    }


    /// <summary>
    /// This keeps the player as target when the current target is the player and no friends exist.
    /// Otherwise, half the time it aims at the shootTargetTransform of one friend, chosen from
    /// exactly one or two friends. With zero or three or more friends, it falls back to the player.
    /// The new target is then broadcast through "ChangeShootTarget".
    /// </summary>
    void ChangeShootObject() {
        GameObject[] friends = GameObject.FindGameObjectsWithTag("friend");
        if (shootObjectTransform != null && shootObjectTransform.parent.tag == "Player" && friends.Length == 0) {
            return;
        }
        if (Random.Range(0, 100) < shootFriendPercentage) {
            if (friends.Length == 1) {
                shootObjectTransform = friends[0].GetComponent<Friend>().shootTargetTransform;
            } else if (friends.Length == 2) {
                shootObjectTransform = friends[Random.Range(0, 2)].GetComponent<Friend>().shootTargetTransform;
            } else {
                shootObjectTransform = thePlayerTransform;
            }
        } else {
            shootObjectTransform = thePlayerTransform;
        }
        gameObject.SendMessage("ChangeShootTarget", shootObjectTransform, SendMessageOptions.DontRequireReceiver);

    }


    /// <summary>
    /// In FixedUpdate, Time.deltaTime gives the fixed step, so the fall runs at 4 units/s. The flag
    /// keeps LandBeach from running more than once.
    /// </summary>
    void FixedUpdate() {
        if (!isJumpedToFloor) {
            mTransform.position = mTransform.position + downSpeed * Time.deltaTime;
            if (mTransform.position.y < -0.1) {
                isJumpedToFloor = true;

                LandBeach();
            }
        }

    }

}
