/*
 * Menu scene setup. Awake loads the saved level for map 1 or 2 and the saved volume into MyDefine.
 * Start shows the banner ad, unpauses, opens the rating panel when returning, and seeds weapon
 * counts and money in PlayerPrefs. When returning, Update flags the Cb object to show after about
 * three seconds.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	public GameObject ratePanel;
	
	bool isBack=false;
	
	private float theTime;
	
	private bool showedCB=false;
	
	void Awake(){
		
		
		//加载保存的进度
		if(MyDefine.mapID==1){
		     
			// For any other map ID, nowLevel keeps whatever value it already had.
			MyDefine.nowLevel=PlayerPrefs.GetInt("blockIDMap1",1);
		}else
	    if(MyDefine.mapID==2){     
			
			MyDefine.nowLevel=PlayerPrefs.GetInt("blockIDMap2",1);
		}
		
		//加载保存的音量设置 
		MyDefine.volumn=PlayerPrefs.GetFloat("Volum",1f);

	}
	
	// Use this for initialization
	void Start () {
		
		GameObject.FindGameObjectWithTag("Ad").GetComponent<MyAdManger>().ShowBanner(true);
		
		//置游戏开始
		MyDefine.isStoped=false;
		
		isBack=MyDefine.isBack;
		
		if(isBack&&PlayerPrefs.GetInt("showRatePanel",1)==1){
			
			// The panel is parented under the object named Panel and reset to local origin and
			// unit scale, so it sits centred in that UI.
			GameObject newPanel=(GameObject)Instantiate(ratePanel);
			newPanel.transform.parent=GameObject.Find("Panel").transform;
			newPanel.transform.localPosition=new Vector3(0f,0f,0f);
			newPanel.transform.localScale=new Vector3(1f,1f,1f);
		}
		
		MyDefine.isBackToWelcome=true;
		
		
		// M4A1 and AWP counts are raised to floors of 60 and 30 even over a smaller saved value;
		// the keys below get a default only when missing, by writing back the value that was read.
		if(PlayerPrefs.GetInt("M4A1num",0)<60){
			PlayerPrefs.SetInt("M4A1num",60);
		}
		if(PlayerPrefs.GetInt("AWPnum",0)<30){
			PlayerPrefs.SetInt("AWPnum",30);
		}
			
		PlayerPrefs.SetInt("AW50num",PlayerPrefs.GetInt("AW50num",10));
		
		PlayerPrefs.SetInt("AS50num",PlayerPrefs.GetInt("AS50num",10));
		
		PlayerPrefs.SetInt("bombnum",PlayerPrefs.GetInt("bombnum",3));
		
		PlayerPrefs.SetInt("M134num",PlayerPrefs.GetInt("M134num",10));
		
		PlayerPrefs.SetInt("Bazookanum",PlayerPrefs.GetInt("Bazookanum",8));
		
		PlayerPrefs.SetInt("MP7A1num",PlayerPrefs.GetInt("MP7A1num",8));
		
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money",0));
		
		MyDefine.InitEquip();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!showedCB&&isBack){
			theTime+=Time.deltaTime;
			
			if(theTime>3){
				// showedCB is set even when no Cb object exists, so the attempt is made only once
				// per scene.
				if(GameObject.FindGameObjectWithTag("Cb")!=null){
				    GameObject.FindGameObjectWithTag("Cb").GetComponent<MyCBManager>().isShow=true;
				}
				showedCB=true;
			}	
		}
	}
}
