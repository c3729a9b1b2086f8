/*
 * Drives an allied soldier that first runs to one of two fixed spots, chosen by which side of x =
 * 0 it spawns on. Once it is within 0.2 of that spot, it alternates between stand and crouch
 * phases on friendTime. It turns toward its enemy and shoots every oneShootTime seconds. The enemy
 * is the first object tagged "friendFirePos", found on the first shot. Damage lowers life from 30,
 * and at zero or below it dies, reports its side to Level and is destroyed 2 s later.
 */
using UnityEngine;

public class Friend : MonoBehaviour {


    bool isPositionOK = false;
    public bool isleft = true;

    /// <summary>
    /// Fixed world positions the friend runs to, one for each side.
    /// </summary>
    Vector3 leftSpot = new Vector3(10.818f, 3.038f, 21.17f);
    Vector3 rightSpot = new Vector3(-7.98f, 3.456f, 21.33f);
    int nowLevel = 1;





    LayerMask layerMask;
    Transform mTransform;
    Animator mAnimator;
    AnimatorStateInfo stateInforNext;

    NavMeshAgent mAgent;
    /// <summary>
    /// Stand lasts [0, standToTime) and crouch [standToTime, crouchToTime). crouchToTime starts at
    /// 0, so the first cycle has no crouch phase and goes straight to the reset.
    /// </summary>
    float friendTime, crouchToTime, standToTime;
    bool isCrouchFirstFrame = true, isStandFirstFrame = true;

    float theFireTime;
    bool shootOn;

    public GameObject shootEffect;
    float oneShootTime = 3.5f;
    float mRotSpeed = 180.0f;

    int timetolive = 10;

    Transform shootEnemy;

    float changeEnemyTime = 6;


    float life = 30;
    bool isDie = false;

    /// <summary>
    /// This is public so enemies can aim at it, since FlyEnemy reads it from each friend.
    /// </summary>
    public Transform shootTargetTransform;

    void InitVariable() {
        mTransform = gameObject.transform;
        // The side is taken from the spawn x: negative x is the right side.
        if (mTransform.position.x < 0) {
            isleft = false;
        }
        nowLevel = MyDefine.nowLevel;




        mAnimator = GetComponent<Animator>();
        mAgent = gameObject.GetComponent<NavMeshAgent>();
        mAnimator = GetComponent<Animator>();
    }


    void Start() {
        InitVariable();

        mAnimator.SetBool("run", true);
        mAnimator.SetBool("stand", false);
        mAnimator.SetBool("crouch", false);
        mAnimator.Play("run");
        if (isleft) {
            mAgent.SetDestination(leftSpot);
        } else {
            mAgent.SetDestination(rightSpot);
        }
        // The first stand phase lasts 2.5–8.5 s, from the int range 5..17 halved.
        standToTime = Random.Range(5, 18) / 2.0f;

    }

    void Update() {

        if (isDie) {
            return;
        }

        if (!isPositionOK) {
            // Before arrival, the friend neither rotates nor shoots.
            if (!mAgent.pathPending && mAgent.remainingDistance < 0.2f) {
                isPositionOK = true;
                mAgent.Stop();
                mAnimator.SetBool("run", false);
                mAnimator.SetBool("stand", true);
                mAnimator.SetBool("crouch", false);
            }
        } else {
            // On the frame after a shot, the "shoot" flag is cleared unconditionally.
            if (shootOn) {

                mAnimator.SetBool("shoot", false);
                shootOn = false;
            }
            friendTime += Time.deltaTime;

            if (theFireTime < oneShootTime) {
                theFireTime += Time.deltaTime;
            }
            RotateTo();
            if (friendTime < standToTime) {
                if (isStandFirstFrame) {
                    isStandFirstFrame = false;
                    mAnimator.SetBool("stand", true);
                    mAnimator.SetBool("run", false);
                    mAnimator.SetBool("crouch", false);
                    mAnimator.Play("standIdle");

                } else if (theFireTime > oneShootTime) {
                    Shoot();
                }
            } else if (friendTime < crouchToTime) {
                if (isCrouchFirstFrame) {
                    isCrouchFirstFrame = false;

                    mAnimator.SetBool("crouch", true);
                    mAnimator.SetBool("run", false);
                    mAnimator.SetBool("stand", false);
                    mAnimator.Play("crouchIdle");

                } else if (theFireTime > oneShootTime) {
                    Shoot();
                }
            } else {

                // The new cycle stands for 5–11.5 s and then crouches for another 3–8.5 s.
                friendTime = 0;
                standToTime = Random.Range(10, 24) / 2.0f;
                crouchToTime = Random.Range(6, 18) / 2.0f + standToTime;

                isCrouchFirstFrame = true;
                isStandFirstFrame = true;
            }
        }
    }

    void FixedUpdate() {

    }

    void Shoot() {
        // The target is looked up only when needed.
        if (shootEnemy == null) {
            SetEnemy();
        }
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
    /// At least one "friendFirePos" object must exist, since element 0 is read.
    /// </summary>
    void SetEnemy() {
        GameObject[] enemys;
        enemys = GameObject.FindGameObjectsWithTag("friendFirePos");
        shootEnemy = enemys[0].transform;
    }

    /// <summary>
    /// This does nothing without a target. Otherwise it sends "Attack" with the target position, no
    /// receiver required, and shows the muzzle effect.
    /// </summary>
    public void ShootTrue() {
        if (shootEnemy == null) {
            return;
        }
        if (CanSeeTarget()) {
            SendMessage("Attack", shootEnemy.position, SendMessageOptions.DontRequireReceiver);
            shootEffect.GetComponent<EnemyGunEffect>().OneShow();
        }
    }


    /// <summary>
    /// LookAt is used only to read the yaw toward the target. The turn is then limited to mRotSpeed
    /// degrees per second from the old yaw, with pitch and roll set to 0. For example, from 0°
    /// toward 90° with a 0.1 s frame, it turns 18°.
    /// </summary>
    void RotateTo() {
        if (shootEnemy == null) {
            return;
        }

        Vector3 oldAngles = mTransform.eulerAngles;
        mTransform.LookAt(shootEnemy.position);
        float targetAngle = mTransform.eulerAngles.y;
        float deltaAngle = mRotSpeed * Time.deltaTime;
        float fixAngle = Mathf.MoveTowardsAngle(oldAngles.y, targetAngle, deltaAngle);
        mTransform.eulerAngles = new Vector3(0, fixAngle, 0);
    }


    /// <summary>
    /// This accepts every shot.
    /// </summary>
    bool CanSeeTarget() {
        return true;
    }

    /// <summary>
    /// Hits after death are ignored. With life 30, three hits of 10 kill on the third, since the
    /// test is &lt;= 0.
    /// </summary>
    public void ApplyDamage(float damage) {
        if (isDie) {
            return;
        }

        life -= damage;
        Debug.Log("hit by enemy damage=" + damage);
        if (life <= 0) {
            Die();
        }
    }
    public void ApplyDamagePlayer(float damage) {
        if (isDie) {
            return;
        }

        life -= damage;
        if (life <= 0) {
            Die();
        }
    }
    /// <summary>
    /// Each death animation plays one time in three. Level is told which side lost its friend.
    /// </summary>
    void Die() {
        isDie = true;
        if (Random.Range(0, 3) == 0) {
            mAnimator.Play("standDie1");
        } else if (Random.Range(0, 2) == 0) {
            mAnimator.Play("standDie2");
        } else {
            mAnimator.Play("standDie3");
        }


        if (isleft) {
            Level.theLevel.DieLeftFriend();
        } else {
            Level.theLevel.DieRightFriend();
        }

        Destroy(gameObject, 2.0f);
    }




}
