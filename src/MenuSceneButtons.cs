/*
 * Routes the menu buttons. Start maps each button name to an id: 0 to 3 are panel indices for
 * DealButtons.SetID, 4 goes back to SniperWelcome and 5 starts play. Clicks on ids 0 to 3 restyle
 * the BNewGame, BMap and BShop sprites so the chosen one shows its highlighted sprite, then
 * request that panel. All clicks are ignored while a panel slides.
 */
using UnityEngine;

public class MenuSceneButtons : MonoBehaviour {

	/// <summary>
	/// Any other name keeps the default 0 and acts as the map button.
	/// </summary>
	private int id;
	private DealButtons dealButtons;

	public GameObject loading;

	private void Start () {
		if(gameObject.name=="BBack"){
			id=4;
		}
		else if(gameObject.name=="BNewGame"){
			id=3;
		}
		else if(gameObject.name=="BMap"){
			id=0;
		}
		else if(gameObject.name=="BPlay"){
			id=5;
		}
		else if(gameObject.name=="BSetting"){
			id=1;
		}
		else if(gameObject.name=="BShop"){
			id=2;
		}

		dealButtons=GameObject.Find("BackGround").GetComponent<DealButtons>();

		// When the menu opens on panel 0, the map button starts highlighted.
		if(MyDefine.panelID==0){
			if(id==0){
				gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName="mapok";
			}
		}

		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;
	}

	private void Update(){
		// Only the Back button listens for the Escape and Home keys, so one press loads the scene
		// only once.
		if(id!=4){
			return;
		}
		if(Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Home)){
			BackOperation();
		}
	}

	private void BackOperation(){
		MyDefine.isBackToWelcome=true;
		Application.LoadLevel("SniperWelcome");
	}

	private void OnClick(){
		if(MyDefine.menuPanelIsMoving){
			return;
		}
		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;
		if(id==5){
			// With nowLevel 0 the player is sent to the map panel instead of starting. Only map 1
			// loads the Sea scene, after showing the loading object if one is set.
			if(MyDefine.nowLevel==0){
				dealButtons.SetID(0);
				return;
			}
			if(MyDefine.mapID==1){
				if(loading!=null){
					loading.gameObject.SetActive(true);
				}
				Application.LoadLevel("Sea");
			}
			return;
		}

		if(id==4){
			BackOperation();
			return;
		}

		if(id==2 || id==3){
			// Leaving for panel 2 or 3 marks the map blocks as not shown.
			MyDefine.isMapBlocksShowed=false;
		}

		if(id==0){
			GameObject.Find("BNewGame").transform.FindChild("Background").GetComponent<UISprite>().spriteName="DefenseUI_125";
			GameObject.Find("BMap").transform.FindChild("Background").GetComponent<UISprite>().spriteName="mapok";
			GameObject.Find("BShop").transform.FindChild("Background").GetComponent<UISprite>().spriteName="DefenseUI_123";
		}
		else if(id==1){
			GameObject.Find("BNewGame").transform.FindChild("Background").GetComponent<UISprite>().spriteName="DefenseUI_125";
			GameObject.Find("BMap").transform.FindChild("Background").GetComponent<UISprite>().spriteName="DefenseUI_121";
			GameObject.Find("BShop").transform.FindChild("Background").GetComponent<UISprite>().spriteName="DefenseUI_123";
		}
		else if(id==2){
			GameObject.Find("BNewGame").transform.FindChild("Background").GetComponent<UISprite>().spriteName="DefenseUI_125";
			GameObject.Find("BMap").transform.FindChild("Background").GetComponent<UISprite>().spriteName="DefenseUI_121";
			GameObject.Find("BShop").transform.FindChild("Background").GetComponent<UISprite>().spriteName="shopok";
		}
		else if(id==3){
			GameObject.Find("BNewGame").transform.FindChild("Background").GetComponent<UISprite>().spriteName="moreok";
			GameObject.Find("BMap").transform.FindChild("Background").GetComponent<UISprite>().spriteName="DefenseUI_121";
			GameObject.Find("BShop").transform.FindChild("Background").GetComponent<UISprite>().spriteName="DefenseUI_123";
		}

		dealButtons.SetID(id);
	}
}
