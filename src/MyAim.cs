/*
 * Scope control for the AWP, AW50 and AS50 rifles. SetGun records the gun, allows aiming only for
 * those three, and hides the aim button until ShowNearButton shows it again. A click toggles
 * between Aiming and StopAiming. Aiming shows the zoom slider and hides the listed buttons and the
 * rifle's gun and hand meshes. StopAiming restores them, resets the field of view to 60 and hands
 * sensitivity back to RightControl. OnSliderChange maps the slider to a field of view and a lower
 * look sensitivity, and stores the value so the next Aiming restores the last zoom.
 */
using UnityEngine;

public class MyAim : MonoBehaviour {
	
	/// <summary>
	/// aiming tracks whether scope view is really on; isInAimMode flips on every unpaused click,
	/// even for guns that cannot aim.
	/// </summary>
	public bool aiming = false;
	
	public UISprite nearHigh;
	public UISprite nearLow;
	public UISlider NearToFar;
	
	private string selectdGun="Deagle";
	
	/// <summary>
	/// Field-of-view limits in degrees for each rifle. Far is used at slider 0.3; Near is
	/// approached as the slider nears 1.0.
	/// </summary>
	private int awpFar=45;
	private int awpNear=25;
	
	private int aw50Far=35;
	private int aw50Near=12;
	
	private int as50Far=25;
	private int as50Near=5;
														
	private float scaleAwp;
	private float scaleAw50;
	private float scaleAs50;
														
	/// <summary>
	/// Last slider value for each rifle, written by OnSliderChange and restored by Aiming.
	/// </summary>
	private float sliderValueLastAWP=0.3f;
	private float sliderValueLastAW50=0.3f;
	private float sliderValueLastAS50=0.3f;
	
	
	private float awpStandardSensivity=0.5f;
	private float aw50StandardSensivity=0.4f;
	private float as50StandardSensivity=0.3f;
	
	private bool canAim=false;
	
	public GameObject[] buttonsDisabledWhenAiming;
	
	public RightControl rightControl;
	public Camera theMainCamera;
	
	
	//瞄准时需要隐藏的
	public GameObject wapHand;
	public GameObject wapGun;
	public GameObject aw50Hand;
	public GameObject aw50Gun;
	public GameObject as50Hand;
	public GameObject as50Gun;
	
	
	//是否在瞄准模式
	public bool isInAimMode;
	
	
	void Awake(){
		NearToFar.sliderValue=0.3f;
	}
	void Start(){
		
		NearToFar.sliderValue=0.3f;
		
		// Degrees per slider unit over the 0.7 span from 0.3 to 1.0; for the AWP, (45-25)/0.7 ≈
		// 28.57.
		scaleAwp=(awpFar-awpNear)/(0.7f);
		
		scaleAw50=(aw50Far-aw50Near)/(0.7f);
		scaleAs50=(as50Far-as50Near)/(0.7f);
	}
	
	// Update is called once per frame
	void Update () {		

	}
	
	void OnClick()
	{
		
		//游戏暂停
		if(MyDefine.isStoped){
			return;
		}
		
		isInAimMode=!isInAimMode;
		
		if(canAim){
			if(!aiming)
			{
				Aiming();
			}
			else 
			{
				StopAiming();
			}
		}
	}
	
	void SetFieldOfView (int fieldOfView)
	{
		PlayerWeapons.fieldOfView = fieldOfView;
		theMainCamera.fieldOfView = fieldOfView;
	}
	
	public void Aiming()
	{
		
		if(!canAim){
			return;
		}
		
		if(aiming){
			return;
		}
		
		aiming=true;
		
		NearToFar.gameObject.SetActive(true);
		rightControl.isAiming=true;
		
		//將需要隱藏的按鈕設置為非激活
		for (int num = 0; num < buttonsDisabledWhenAiming.Length; num++)
		{
			buttonsDisabledWhenAiming[num].gameObject.SetActive(false);
		}
		
		
		// The AWP turns on nearLow, while the AW50 and AS50 turn on nearHigh; StopAiming turns off
		// the same sprite.
		if(selectdGun=="AWP")
		{
			nearLow.enabled = true;
			
			OnSliderChange(sliderValueLastAWP);
			NearToFar.sliderValue=sliderValueLastAWP;
			
			wapGun.GetComponent<SkinnedMeshRenderer>().enabled=false;
			wapHand.GetComponent<SkinnedMeshRenderer>().enabled=false;
		}
		else if(selectdGun=="AW50"){
			nearHigh.enabled = true;
			
			NearToFar.sliderValue=sliderValueLastAW50;
			
			OnSliderChange(sliderValueLastAW50);
			
			aw50Hand.GetComponent<SkinnedMeshRenderer>().enabled=false;
			aw50Gun.GetComponent<SkinnedMeshRenderer>().enabled=false;
		}
		else if(selectdGun=="AS50"){
			nearHigh.enabled = true;
			
			NearToFar.sliderValue=sliderValueLastAS50;
			
			OnSliderChange(sliderValueLastAS50);
			
			as50Gun.GetComponent<SkinnedMeshRenderer>().enabled=false;
			as50Hand.GetComponent<SkinnedMeshRenderer>().enabled=false;			
		}
	}
	

	/// <summary>
	/// Re-enables the selected rifle's meshes without leaving scope mode; aiming and the slider are
	/// left as they are.
	/// </summary>
	public void ShowHandAndGun(){
		
		if(selectdGun=="AS50"){
			as50Gun.GetComponent<SkinnedMeshRenderer>().enabled=true;
			as50Hand.GetComponent<SkinnedMeshRenderer>().enabled=true;
		}
		else if(selectdGun=="AW50"){
			aw50Hand.GetComponent<SkinnedMeshRenderer>().enabled=true;
			aw50Gun.GetComponent<SkinnedMeshRenderer>().enabled=true;
		}
		else if(selectdGun=="AWP")
		{
			wapGun.GetComponent<SkinnedMeshRenderer>().enabled=true;
			wapHand.GetComponent<SkinnedMeshRenderer>().enabled=true;
		}
		
	}
	
	public void StopAiming()
	{
		
		
		if(!canAim){
			return;
		}
		
		if(!aiming){
			return;
		}
		
		rightControl.BackSensitivety();
		
		
		
		NearToFar.gameObject.SetActive(false);
		rightControl.isAiming=false;
		
		//將需要隱藏的按鈕設置為激活
		for (int num = 0; num < buttonsDisabledWhenAiming.Length; num++)
		{
			buttonsDisabledWhenAiming[num].gameObject.SetActive(true);
		}
		
		if(selectdGun=="AWP")
		{
			nearLow.enabled = false;
			
			// 60 is the unscoped view for all three rifles, written to both PlayerWeapons and the
			// main camera.
			SetFieldOfView(60);
			
			wapGun.GetComponent<SkinnedMeshRenderer>().enabled=true;
			wapHand.GetComponent<SkinnedMeshRenderer>().enabled=true;
		}
		else if(selectdGun=="AW50"){
			nearHigh.enabled = false;
			
			SetFieldOfView(60);
			
			aw50Hand.GetComponent<SkinnedMeshRenderer>().enabled=true;
			aw50Gun.GetComponent<SkinnedMeshRenderer>().enabled=true;
		}
		else if(selectdGun=="AS50")
		{
			nearHigh.enabled = false;
			
			SetFieldOfView(60);
			
			as50Gun.GetComponent<SkinnedMeshRenderer>().enabled=true;
			as50Hand.GetComponent<SkinnedMeshRenderer>().enabled=true;
			
		}
		
		
		aiming=false;
	}
	
	/// <summary>
	/// For every gun, the aim button's collider and background are hidden here; ShowNearButton
	/// brings them back, but only when canAim is set.
	/// </summary>
	public void SetGun(string name){
		
		selectdGun=name;
		
		if(selectdGun=="AWP"||selectdGun=="AW50"||selectdGun=="AS50")
	    {
			
			canAim=true;
			
		}else{
			
			canAim=false;
		}
		
		
		gameObject.GetComponent<BoxCollider>().enabled=false;
		transform.FindChild("Background").GetComponent<UISprite>().enabled=false;
		
	}
	
	public void ShowNearButton(){
		
		if(canAim)
		{
			gameObject.GetComponent<BoxCollider>().enabled=true;
			transform.FindChild("Background").GetComponent<UISprite>().enabled=true;
		}
	
	}
	
	public void OnSliderChange(float value)
	{
		// Values above 0.999 are ignored, so the exact top of the slider never reaches the Near
		// value.
		if(value>0.999f)
			return;
		
		// If no rifle matches, the view resets to 60 and RightControl's sensitivity is left
		// unchanged.
		float fieldOfView=60;
		float sensitivity=0.5f;
		
		if(selectdGun=="AWP")
		{
			// Linear map: an AWP at 0.65 gives 45-28.57*0.35 = 35 degrees and a sensitivity of
			// 0.5*(1.3-0.65) = 0.325.
			fieldOfView= awpFar-scaleAwp*(value-0.3f);
			
			sliderValueLastAWP=value;
			
			sensitivity=awpStandardSensivity;
			
			rightControl.SetSensitivety(sensitivity*(1.3f-value));
			
		}else if(selectdGun=="AW50"){
			
			fieldOfView= aw50Far-scaleAw50*(value-0.3f);
			
			sliderValueLastAW50=value;
			
			
			sensitivity=aw50StandardSensivity;
			
			rightControl.SetSensitivety(sensitivity*(1.3f-value));
			
		}else if(selectdGun=="AS50"){
			
			fieldOfView= as50Far-scaleAs50*(value-0.3f);
			
			sliderValueLastAS50=value;
			
			sensitivity=as50StandardSensivity;
			
			// The AS50 uses 1.2 rather than 1.3, so at 0.3 its sensitivity is 0.3*0.9 = 0.27.
			rightControl.SetSensitivety(sensitivity*(1.2f-value));
		}
		
		
		// The cast truncates, so 34.9 becomes 34 degrees.
		SetFieldOfView((int)fieldOfView);
		
	}
}
