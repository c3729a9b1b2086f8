using UnityEngine;

/// <summary>
/// Allied soldier. Runs to a fixed spot on its side, then keeps turning toward the enemy fire point
/// and alternates standing and crouching while it fires.
/// </summary>
public class Friend : MonoBehaviour {


    bool isPositionOK = false;
    public bool isleft = true;

    Vector3 time1 = new Vector3(10.818f, 3.038f, 21.17f);
    Vector3 time2 = new Vector3(-7.98f, 3.456f, 21.33f);
    int nowLevel = 1;





    LayerMask layerMask;
    Transform mTransform;
    Animator swing;
    AnimatorStateInfo stateInforNext;

    NavMeshAgent thePlayer;
    float timetodie, crouchToTime, standToTime;
    bool isCrouchFirstFrame = true, swinglast = true;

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

    public Transform shootTargetTransform;

    void InitVariable() {
        mTransform = gameObject.transform;
        // The side is taken from the spawn x: negative x is the right side, and the right-side
        // spot is time2.
        if (mTransform.position.x < 0) {
            isleft = false;
        }
        nowLevel = MyDefine.nowLevel;




        swing = GetComponent<Animator>();
        thePlayer = gameObject.GetComponent<NavMeshAgent>();
        swing = GetComponent<Animator>();
    }


    void Start() {
        InitVariable();

        swing.SetBool("run", true);
        swing.SetBool("stand", false);
        swing.SetBool("crouch", false);
        swing.Play("run");
        if (isleft) {
            thePlayer.SetDestination(time1);
        } else {
            thePlayer.SetDestination(time2);
        }
        // The first stand lasts 2.5 to 8.5 s. crouchToTime starts at 0, so the first cycle goes
        // straight from standing to re-rolling with no crouch.
        standToTime = Random.Range(5, 18) / 2.0f;

    }

    void Update() {

        if (isDie) {
            return;
        }

        if (!isPositionOK) {
            // Holds until the agent is within 0.2 units of its spot. Nothing else runs before
            // arrival.
            if (!thePlayer.pathPending && thePlayer.remainingDistance < 0.2f) {
                isPositionOK = true;
                thePlayer.Stop();
                swing.SetBool("run", false);
                swing.SetBool("stand", true);
                swing.SetBool("crouch", false);
            }
        } else {
            if (shootOn) {

                swing.SetBool("shoot", false);
                shootOn = false;
            }
            timetodie += Time.deltaTime;

            if (theFireTime < oneShootTime) {
                theFireTime += Time.deltaTime;
            }
            RotateTo();
            if (timetodie < standToTime) {
                if (swinglast) {
                    swinglast = false;
                    swing.SetBool("stand", true);
                    swing.SetBool("run", false);
                    swing.SetBool("crouch", false);
                    swing.Play("standIdle");

                } else if (theFireTime > oneShootTime) {
                    Shoot();
                }
            } else if (timetodie < crouchToTime) {
                if (isCrouchFirstFrame) {
                    isCrouchFirstFrame = false;

                    swing.SetBool("crouch", true);
                    swing.SetBool("run", false);
                    swing.SetBool("stand", false);
                    swing.Play("crouchIdle");

                } else if (theFireTime > oneShootTime) {
                    Shoot();
                }
            } else {

                timetodie = 0;
                // Later cycles stand for 5 to 11.5 s, then crouch for 3 to 8.5 s.
                standToTime = Random.Range(10, 24) / 2.0f;
                crouchToTime = Random.Range(6, 18) / 2.0f + standToTime;

                isCrouchFirstFrame = true;
                swinglast = true;
            }
        }
    }

    void FixedUpdate() {

    }

    void Shoot() {
        if (shootEnemy == null) {
            SetEnemy();
        }
        if (CanSeeTarget()) {
            swing.SetBool("shoot", true);
            if (swing.GetBool("crouch")) {
                swing.Play("crouchShoot");
            } else {
                swing.Play("standShoot");
            }
            shootOn = true;
            theFireTime = 0;

        }
    }

    void SetEnemy() {
        GameObject[] enemys;
        // Always aims at the first object tagged friendFirePos. Indexing [0] needs at least one to
        // exist.
        enemys = GameObject.FindGameObjectsWithTag("friendFirePos");
        shootEnemy = enemys[0].transform;
    }

    public void ShootTrue() {
        if (shootEnemy == null) {
            return;
        }
        if (CanSeeTarget()) {
            SendMessage("Attack", shootEnemy.position, SendMessageOptions.DontRequireReceiver);
            shootEffect.GetComponent<EnemyGunEffect>().OneShow();
        }
    }


    void RotateTo() {
        if (shootEnemy == null) {
            return;
        }

        // Yaw only. The object looks at the target to read the wanted heading, then turns at most
        // mRotSpeed degrees per second toward it, with pitch and roll set to 0.
        Vector3 oldAngles = mTransform.eulerAngles;
        mTransform.LookAt(shootEnemy.position);
        float targetAngle = mTransform.eulerAngles.y;
        float deltaAngle = mRotSpeed * Time.deltaTime;
        float fixAngle = Mathf.MoveTowardsAngle(oldAngles.y, targetAngle, deltaAngle);
        mTransform.eulerAngles = new Vector3(0, fixAngle, 0);
    }


    bool CanSeeTarget() {
        return true;
    }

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
    /// Reports the loss to Level by side and is removed 2 s later. Any further damage is ignored
    /// through isDie.
    /// </summary>
    void Die() {
        isDie = true;
        if (Random.Range(0, 3) == 0) {
            swing.Play("standDie1");
        } else if (Random.Range(0, 2) == 0) {
            swing.Play("standDie2");
        } else {
            swing.Play("standDie3");
        }


        if (isleft) {
            Level.theLevel.DieLeftFriend();
        } else {
            Level.theLevel.DieRightFriend();
        }

        Destroy(gameObject, 2.0f);
    }




}
