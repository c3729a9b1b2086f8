using UnityEngine;

/// <summary>
/// The battle: sends the enemies in on the first shot, keeps the score and the count of enemies
/// alive, brings in new friends, and wins the level when the fight has started and none is left.
/// </summary>
public class Level : MonoBehaviour {

	public static Level theLevel;

	// Enemies alive, and ever sent in.
	public int enemyNumPersonNow;
	public int enemyNumTotalNow;

	public GameObject ship;
	public GameObject plane;
	public GameObject tank;
	public GameObject friend;

	// Each has a child "first" that gives a plane its heading.
	public Transform[] planeBornPositions;
	public Transform leftFriendPosition;
	public Transform rightFriendPosition;

	public UILabel scoreLabel;
	public UISlider lifeBar;

	private int score;
	private bool isEnemySent;
	private bool isWin;
	private Camera theCamera;

	void Awake () {
		theLevel=this;
		// Each battle waits for its first shot.
		MyDefine.isFightStart=false;
	}

	void Start () {
		theCamera=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}

	/// <summary>
	/// Winning is checked here rather than in dieAEnemy, since a plane flying past is counted off
	/// and back in by two calls in a row.
	/// </summary>
	void Update () {
		if(!MyDefine.isFightStart){
			return;
		}
		if(!isEnemySent){
			isEnemySent=true;
			SendEnemies();
		}
		else if(!isWin && enemyNumPersonNow<=0){
			isWin=true;
			Win();
		}
	}

	/// <summary>
	/// The ship counts the soldiers it carries itself.
	/// </summary>
	void SendEnemies(){
		GameObject[] shipBorn=GameObject.FindGameObjectsWithTag("shipbornpos");
		Instantiate(ship,shipBorn[Random.Range(0,shipBorn.Length)].transform.position,Quaternion.identity);

		GenerateAPlane(false,0);

		GameObject[] tankDes=GameObject.FindGameObjectsWithTag("tankdes");
		Instantiate(tank,tankDes[Random.Range(0,tankDes.Length)].transform.position,Quaternion.identity);
		enemyNumPersonNow++;
		enemyNumTotalNow++;
	}

	/// <summary>
	/// The next level is unlocked (at most 45) and the score added to the map's total.
	/// </summary>
	void Win(){
		string blockKey="blockIDMap"+MyDefine.mapID;
		int next=MyDefine.nowLevel+1;
		if(next>45){
			next=45;
		}
		if(PlayerPrefs.GetInt(blockKey,1)<next){
			PlayerPrefs.SetInt(blockKey,next);
		}
		PlayerPrefs.SetInt("total"+MyDefine.mapID,PlayerPrefs.GetInt("total"+MyDefine.mapID,0)+score);
		MyDefine.isBack=true;
		Application.LoadLevel("SniperMenu");
	}

	/// <summary>
	/// isOld marks a plane that flew past and comes back with the life it had left.
	/// </summary>
	public void GenerateAPlane(bool isOld,int life){
		Transform born=planeBornPositions[Random.Range(0,planeBornPositions.Length)];
		GameObject newPlane=(GameObject)Instantiate(plane,born.position,Quaternion.identity);
		newPlane.GetComponent<PlaneMy>().SetPlane(enemyNumTotalNow,born,life,isOld);
		enemyNumPersonNow++;
		enemyNumTotalNow++;
	}

	public void dieAEnemy(int kind){
		enemyNumPersonNow--;
	}

	public void AddScore(int addScore){
		score+=addScore;
		scoreLabel.text=score+"";
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money",0)+addScore);
	}

	/// <summary>
	/// Shows the life bar at the enemy, placed on the panel as ScoreLabel places its labels.
	/// </summary>
	public void SetEnemyLifeBar(float lifeBefore,float cut,Transform where){
		Vector3 pos=theCamera.WorldToScreenPoint(where.position);
		lifeBar.gameObject.SetActive(true);
		lifeBar.transform.localPosition=new Vector3(-400+pos.x*800f/Screen.width,-240+pos.y*480f/Screen.height,0);
		float lifeLeft=lifeBefore-cut;
		if(lifeLeft<0){
			lifeLeft=0;
		}
		lifeBar.sliderValue=lifeLeft;
	}

	public void nourishTheBlood(){
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().health=PlayerHealth.fullHealth;
	}

	public void DieLeftFriend(){
		Instantiate(friend,leftFriendPosition.position,Quaternion.identity);
	}

	public void DieRightFriend(){
		Instantiate(friend,rightFriendPosition.position,Quaternion.identity);
	}
}
