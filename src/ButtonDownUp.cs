/*
 * Pages the level-block list of map 1 or 2 back and forth over three pages, 0 to 2. The page index
 * is static, so the BPrev and BNext instances share it, and MapPanelButtons also writes it when a
 * map is chosen. Each click moves the index and re-enables the opposite button. It disables itself
 * on reaching the last page in its direction, then asks the current map's BMap button to rebuild
 * its list.
 */
using UnityEngine;

public class ButtonDownUp : MonoBehaviour {

	private int blockIDMap;
	public static int blocksListID=0;

	private bool isUp=true;

	private void Start () {
		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;

		if(gameObject.name=="BPrev"){
			isUp=false;
		}

		blockIDMap=PlayerPrefs.GetInt("blockIDMap"+MyDefine.mapID,1);
		// There are fifteen blocks per page, so a saved block 31 gives (31-1)/15 = 2, the last
		// page.
		blocksListID=Mathf.FloorToInt((blockIDMap-1)/15);
	}

	private void OnClick(){
		if(isUp){
			if(MyDefine.mapID==1 || MyDefine.mapID==2){
				if(blocksListID==2){
					return;
				}
				blocksListID++;

				GameObject.Find("BPrev").transform.FindChild("Background").GetComponent<UISprite>().enabled=true;
				GameObject.Find("BPrev").GetComponent<BoxCollider>().enabled=true;
				if(blocksListID==2){
					gameObject.transform.FindChild("Background").GetComponent<UISprite>().enabled=false;
					gameObject.GetComponent<BoxCollider>().enabled=false;
				}

				GameObject.Find("BMap"+MyDefine.mapID).GetComponent<MapPanelButtons>().ShowNextBlockList();
			}
		}
		else{
			if(MyDefine.mapID==1 || MyDefine.mapID==2){
				if(blocksListID==0){
					return;
				}
				blocksListID--;

				GameObject.Find("BNext").transform.FindChild("Background").GetComponent<UISprite>().enabled=true;
				GameObject.Find("BNext").GetComponent<BoxCollider>().enabled=true;
				if(blocksListID==0){
					gameObject.transform.FindChild("Background").GetComponent<UISprite>().enabled=false;
					gameObject.GetComponent<BoxCollider>().enabled=false;
				}

				GameObject.Find("BMap"+MyDefine.mapID).GetComponent<MapPanelButtons>().ShowLastBlockList();
			}
		}
	}
}
