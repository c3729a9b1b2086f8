/*
 * Floating score labels: Start registers a static instance and caches the panel, camera and pixel
 * ratios, and Show places a named label at a world position on the panel.
 */
using UnityEngine;

public class ScoreLabel : MonoBehaviour {

	private Transform theLabel;
	
	public Transform coinLabel;
	
	private Vector3 labelPosNGUI=Vector3.zero;
	
	private Transform thePanel;
	
	private Camera theCamera;
	
	private float screenWidthR;
	private float screenHeightR;
	
	public static ScoreLabel theScoreLabel;
	

	// Use this for initialization
	void Start () {
		
		theScoreLabel=this;
		
		thePanel=GameObject.Find("Panel").transform;
		
		theCamera=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		screenWidthR=800f/Screen.width;
		screenHeightR=480f/Screen.height;
	}
	
	public void Show(Vector3 posToShow,string name){
		
		
		
		labelPosNGUI=theCamera.WorldToScreenPoint(posToShow);
		// Maps pixels to an 800 by 480 panel centred on zero; on a 1600 by 960 screen, pixel
		// (1600,960) becomes (400,240).
		labelPosNGUI.x=-400+labelPosNGUI.x*screenWidthR;
		labelPosNGUI.y=-240+labelPosNGUI.y*screenHeightR;
		theLabel=(Transform)Instantiate(coinLabel);
		
		theLabel.parent=thePanel.transform;
		
		theLabel.localScale=new Vector3(1f,1f,1f);
		
		theLabel.localPosition=labelPosNGUI;
		
		theLabel.gameObject.name=name;
		
	}
}
