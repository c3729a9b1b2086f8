using UnityEngine;

public class Level : MonoBehaviour {

	public static Level theLevel;

	public int enemyNumPersonNow;
	public int enemyNumTotalNow;

	void Awake(){
		theLevel=this;
	}

	public void GenerateAPlane(bool isOld,int life){
	}

	public void dieAEnemy(int kind){
	}

	public void AddScore(int score){
	}

	public void SetEnemyLifeBar(float lifeBefore,float cut,Transform where){
	}

	public void nourishTheBlood(){
	}

	public void DieLeftFriend(){
	}

	public void DieRightFriend(){
	}
}
