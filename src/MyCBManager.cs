using UnityEngine;

/// <summary>
/// Like MyAdManger: a flag set by a script is handed to the promotion service on the next Update.
/// </summary>
public class MyCBManager : MonoBehaviour {

	public bool isShow;
	public bool isShowMoreApp;

	void Update () {
		if(isShow){
			PromoService.ShowInterstitial();
			isShow=false;
		}
		if(isShowMoreApp){
			PromoService.ShowMoreApps();
			isShowMoreApp=false;
		}
	}
}
