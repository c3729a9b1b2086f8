/*
 * Selects map 1 or 2 and shows that map's current page of level blocks. Each BMap button takes its
 * map number from its name and calls ChooseMap at Start and on click. ChooseMap writes
 * MyDefine.mapID, swaps the map sprites and button states, works out the page from the saved block
 * and sets isShow. Update then instantiates the page prefab as blocksToSelect once no older copy
 * is left. ButtonDownUp drives page changes through ShowNextBlockList and ShowLastBlockList.
 */
using UnityEngine;

public class MapPanelButtons : MonoBehaviour {

	public GameObject[] blocksList;
	/// <summary>
	/// Stays 0 for any object not named BMap1 or BMap2.
	/// </summary>
	private int mapID;
	private int blocksListID=0;

	private bool isShow;

	private int blockIDMap=1;

	private int blocksOneTime=15;

	private void Start () {
		if(gameObject.name=="BMap1"){
			mapID=1;
		}
		else if(gameObject.name=="BMap2"){
			mapID=2;
		}

		GameObject.Find ("BPrev").transform.localPosition = new Vector3 (-192, 0, 0);

		ChooseMap();
	}

	private void ShowBlocksToSelect(){
		// Only one page may exist at a time; the fixed name given below is how this guard, the
		// page methods and ChooseMap find it. blocksList is indexed by page, 0 to 2.
		if(GameObject.Find("blocksToSelect")!=null){
			return;
		}

		GameObject go=(GameObject)Instantiate(blocksList[blocksListID]);
		go.transform.parent=gameObject.transform.parent;
		go.transform.localPosition=new Vector3(20,0,0);
		go.transform.localScale=new Vector3(1,1,1);
		go.name="blocksToSelect";
	}

	public void ShowNextBlockList(){
		if(blocksListID==2){
			return;
		}
		// Destroy takes effect only after the frame's updates, so the old page can still be found
		// now. Update waits until it is gone before building the next one.
		Destroy(GameObject.Find("blocksToSelect"));
		blocksListID++;
		isShow=true;
	}

	public void ShowLastBlockList(){
		if(blocksListID==0){
			return;
		}
		Destroy(GameObject.Find("blocksToSelect"));
		blocksListID--;
		isShow=true;
	}

	private void Update () {
		// Both map buttons run ChooseMap at Start; only the chosen map's button builds its list.
		if(isShow && mapID==MyDefine.mapID){
			if(GameObject.Find("blocksToSelect")==null){
				isShow=false;
				ShowBlocksToSelect();
			}
		}
	}

	private void ChooseMap(){
		// Every map button runs this at Start, so whichever one starts last sets the map that is
		// first shown.
		MyDefine.mapID = mapID;

		GameObject.Find ("BNext").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = true;
		GameObject.Find ("BNext").GetComponent<BoxCollider>().enabled=true;
		GameObject.Find ("BPrev").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = true;
		GameObject.Find ("BPrev").GetComponent<BoxCollider>().enabled=true;

		// Both rank buttons and their score labels are hidden whenever a map is chosen.
		GameObject.Find ("BRank2").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = false;
		GameObject.Find ("BRank2").GetComponent<BoxCollider>().enabled=false;
		GameObject.Find ("BRank2").transform.FindChild ("Score2").GetComponent<UILabel> ().enabled = false;

		GameObject.Find ("BRank1").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = false;
		GameObject.Find ("BRank1").GetComponent<BoxCollider>().enabled=false;
		GameObject.Find ("BRank1").transform.FindChild ("Score1").GetComponent<UILabel> ().enabled = false;

		// The chosen map button is disabled so it cannot be picked again, and the other map button
		// is enabled in its branch below.
		gameObject.transform.FindChild ("Background").GetComponent<UISprite> ().enabled = false;
		gameObject.GetComponent<BoxCollider>().enabled=false;

		if(mapID==2){
			GameObject.Find("BMap1").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = true;
			GameObject.Find ("BMap1").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("map1").GetComponent<UISprite>().enabled=false;
			GameObject.Find("map2").GetComponent<UISprite>().enabled=true;
		}
		else{
			GameObject.Find("BMap2").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = true;
			GameObject.Find ("BMap2").GetComponent<BoxCollider>().enabled=true;
			GameObject.Find("map2").GetComponent<UISprite>().enabled=false;
			GameObject.Find("map1").GetComponent<UISprite>().enabled=true;
		}

		if(mapID==1 || mapID==2){
			MyDefine.nowLevel=PlayerPrefs.GetInt("blockIDMap"+mapID,1);
			blockIDMap=PlayerPrefs.GetInt("blockIDMap"+mapID,1);
			// Integer division by 15 picks the page. Saved block 1 gives page 0 with BPrev off, 16
			// gives page 1 with both buttons on, and 31 gives page 2 with BNext off.
			blocksListID =(blockIDMap-1)/blocksOneTime;
			// Keeps the static page index used by the BPrev and BNext buttons in step with this
			// one.
			ButtonDownUp.blocksListID=blocksListID;

			if(GameObject.Find("blocksToSelect")!=null){
				Destroy(GameObject.Find("blocksToSelect"));
			}

			isShow=true;
			MyDefine.isMapBlocksShowed=true;

			if(blocksListID==0){
				GameObject.Find ("BNext").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("BNext").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("BPrev").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = false;
				GameObject.Find ("BPrev").GetComponent<BoxCollider>().enabled=false;
			}
			else if(blocksListID==2){
				GameObject.Find ("BPrev").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("BPrev").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("BNext").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = false;
				GameObject.Find ("BNext").GetComponent<BoxCollider>().enabled=false;
			}
			else{
				GameObject.Find ("BNext").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("BNext").GetComponent<BoxCollider>().enabled=true;
				GameObject.Find ("BPrev").transform.FindChild ("Background").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("BPrev").GetComponent<BoxCollider>().enabled=true;
			}
		}
		else if(mapID==0){
			// Reached only by an object with neither map name; it just removes the shown page.
			Destroy(GameObject.Find("blocksToSelect"));
		}


	}

	private void OnClick(){
		ChooseMap();
	}
}
