using UnityEngine;

public class MyAdManger : MonoBehaviour 
{
    public bool isShow;
    bool hasCashedAD;
    void OnEnable()
    {
        
            // Clears any request left from before enabling.
            isShow = false;
    }
    public void ShowBanner(bool isshow)
    {
        if (isshow)
        {
            GoogleMobileAdsPlugin.ShowBannerView();
        }
        else
        {
            GoogleMobileAdsPlugin.HideBannerView();
        }
    }
	// Update is called once per frame
	public void Update () 
    {
        // hasCashedAD stops a new load request every frame while one is pending; a waiting show
        // request that finds no ad clears it, so a failed load is asked for again.
        if (!hasCashedAD)
        {
            if (!GoogleMobileAdsPlugin.IsInterAdOK())
            {
                GoogleMobileAdsPlugin.LoadInterAd();
                hasCashedAD = true;
            }
        }
        // isShow stays set until an ad is ready, so the request waits rather than being dropped.
        if (isShow)
        {

            if (GoogleMobileAdsPlugin.IsInterAdOK())
            {
                GoogleMobileAdsPlugin.ShowInterAd();
                // Clearing this lets the next Update load a replacement.
                hasCashedAD = false;
                isShow = false;
            }
            else
            {
                hasCashedAD = false;
            }
        }
	}
}
