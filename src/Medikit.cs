/*
 * A falling medikit moves down each physics step and is destroyed below y -0.1, unless the player
 * shoots it first and it restores health once through Level.theLevel.
 */
using UnityEngine;

public class Medikit : MonoBehaviour {

	public float downVelocity=1f;
	Vector3 downSpeed=new Vector3(0,-1f,0);
	
	bool isLandFloor=false;
	bool isHit=false;
	
	
	Transform mTransform;
	
	
	void Start () {
		
		mTransform=gameObject.transform;
		
		// downSpeed starts as (0,-1,0), so a downVelocity of 2 falls 2 units per second.
		downSpeed=downSpeed*downVelocity;
	}
	
	void Update () {
	
	}
	
	void FixedUpdate(){
		
		if(!isLandFloor){
		
			mTransform.position=mTransform.position+downSpeed*Time.deltaTime;
		
			if(mTransform.position.y<-0.1){
			
				isLandFloor=true;
			
				Destroy(gameObject);
			}
		
		}
		
		
		
	}
	
	//被玩家击中
	public void ApplyDamagePlayer () {
		
		Debug.Log("medicine was shooted");
		
		if(isHit)
			return;
		
		Level.theLevel.nourishTheBlood();
		
		isHit=true;
		
		Destroy(gameObject);
	
	}
}
