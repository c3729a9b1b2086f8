/*
 * Swaps menu panels with a slide. Start instantiates the prefab for MyDefine.panelID at the centre
 * of Panel, and SetID instantiates the requested prefab 800 units to the right. Update then moves
 * both panels left 40 units a frame, which takes 20 frames for 800 units. Once the new panel
 * reaches x 0, Update destroys the old one and keeps the new one as current.
 * MyDefine.menuPanelIsMoving stays true for the whole slide so the menu buttons ignore clicks.
 */
using UnityEngine;

public class DealButtons : MonoBehaviour {

	private int id;

	public GameObject[] panels;
	private GameObject nowPanel,newPanel;

	private Transform nowPanelTransform,newPanelTransform;

	private bool isStart;
	private int speed=40;

	private bool isComplete=true;

	public void SetID(int theID){
		// A request that comes during a slide, or that asks for the panel already shown, is
		// dropped.
		if(!isComplete){
			return;
		}
		if(theID==id){
			return;
		}
		id=theID;
		newPanel=(GameObject)Instantiate(panels[id]);
		newPanelTransform=newPanel.transform;
		newPanelTransform.parent=GameObject.Find("Panel").transform;
		newPanelTransform.localPosition=new Vector3(800,0,-0.5f);
		newPanelTransform.localScale=new Vector3(1,1,1);
		isStart=true;
		MyDefine.menuPanelIsMoving=true;
		isComplete=false;
	}

	private void Start () {
		id=MyDefine.panelID;
		nowPanel=(GameObject)Instantiate(panels[id]);
		nowPanel.transform.parent=GameObject.Find("Panel").transform;
		nowPanel.transform.localPosition=new Vector3(0,0,-0.5f);
		nowPanel.transform.localScale=new Vector3(1,1,1);
		nowPanelTransform=nowPanel.transform;
	}
	
	private void Update () {
		if(isStart){
			if(newPanelTransform.localPosition.x>0){
				newPanelTransform.localPosition=new Vector3(newPanelTransform.localPosition.x-speed,0,-0.5f);
				nowPanelTransform.localPosition=new Vector3(nowPanelTransform.localPosition.x-speed,0,-0.5f);
			}
			else{
				Destroy(nowPanel);
				nowPanel=newPanel;
				nowPanelTransform=nowPanel.transform;
				isComplete=true;
				isStart=false;
				MyDefine.menuPanelIsMoving=false;
			}
		}
	}
}
