/*
 * A level-select button compares its own level number, parsed from the GameObject name, with the
 * highest level saved for the current map, then shows a Lock or Unlock sprite and a Select
 * highlight. A click on an unlocked, unselected button moves the highlight to itself and stores
 * its level in MyDefine.nowLevel. While the static isCheck flag is set, each button shows
 * CheckSprite only if it holds the current level.
 */
using UnityEngine;

public class Level1 : MonoBehaviour {
	
	private int topLevel;//曾经到达的最高关
	
	private int myLevel;
	
	public static bool isCheck=false;
	private float theTime;
	
	// Use this for initialization
	void Start () {
		
		// The GameObject name must be an integer string, or int.Parse throws and the rest of Start
		// never runs.
		myLevel=int.Parse(gameObject.name);
		
		topLevel=PlayerPrefs.GetInt("blockIDMap"+MyDefine.mapID,1);
		
		// Saved progress defaults to 1, so level 1 is open on a fresh save; a saved 3 unlocks the
		// buttons named 1 to 3.
		if(topLevel>=myLevel){
		
			transform.FindChild("Lock").GetComponent<UISprite>().enabled=false;
			transform.FindChild("Unlock").GetComponent<UISprite>().enabled=true;	
		
		}else{
			
			transform.FindChild("Lock").GetComponent<UISprite>().enabled=true;
			transform.FindChild("Unlock").GetComponent<UISprite>().enabled=false;
		}
		
		if(MyDefine.nowLevel==myLevel)
		{
			transform.FindChild("Select").GetComponent<UISprite>().enabled=true;
		}else{
			
			transform.FindChild("Select").GetComponent<UISprite>().enabled=false;
		}
		
		GetComponent<UIButtonSound>().volume=MyDefine.volumn;
		
	}
	
	void OnClick(){
		
		if(myLevel>topLevel){
			return;
		}
		if(myLevel==MyDefine.nowLevel){
			return;
		}
		
		// The old highlight is found by name, so the previous button must be named exactly after
		// MyDefine.nowLevel; if none is found, only the new highlight changes.
		if(GameObject.Find(MyDefine.nowLevel.ToString())!=null){
			GameObject.Find(MyDefine.nowLevel.ToString()).transform.FindChild("Select").GetComponent<UISprite>().enabled=false;
		}
		
		transform.FindChild("Select").GetComponent<UISprite>().enabled=true;
		MyDefine.nowLevel=myLevel;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isCheck){
			
			theTime+=Time.deltaTime;
			// isCheck is static, so the first button whose timer passes one second ends the check
			// display for all buttons.
			if(theTime>1){
				
				isCheck=false;
				theTime=0f;
			}
			if(MyDefine.nowLevel==myLevel)
			{
				transform.FindChild("CheckSprite").GetComponent<UISprite>().enabled=true;
			}else{
				
				transform.FindChild("CheckSprite").GetComponent<UISprite>().enabled=false;
			}
			
		
		}
	}
}
