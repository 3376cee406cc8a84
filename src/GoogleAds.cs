/*
 * Manages one bottom banner and a repeating load cycle for an interstitial through UM_AdManager.
 * Awake starts the interstitial, subscribes handlers, initializes and requests the first load.
 * IsLoaded is set by the loaded handler and cleared on close or failure. Each of those handlers
 * resubscribes and requests a new load, so a fresh interstitial is fetched after every show or
 * failed attempt.
 */
using UnityEngine;

public class GoogleAds : MonoBehaviourSingleton<GoogleAds>
{
	bool IsLoaded = false;
    int bannerId = 0;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            Debug.Log("GoogleAds:Awake");
            UM_AdManager.StartInterstitialAd();
            InitializeActions();
            UM_AdManager.Init();
            UM_AdManager.LoadInterstitialAd();
        }
        else
            DestroyImmediate(gameObject);
	}
	/// <summary>
	/// Called again from the close and failure handlers after they unsubscribe, so each handler is
	/// attached once per load cycle.
	/// </summary>
	private void InitializeActions()
	{
		Debug.Log("GoogleAds:InitializeActions");
		UM_AdManager.ResetActions();
			
		UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
		UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
		UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
	}
	public bool IsReady()
	{
		return  IsLoaded;
	}

	public void ShowBanner(bool show = true) {
        if (show)
        {
            // A bannerId of 0 means no banner exists yet. The first show creates one and keeps its
            // id, later shows reuse that id, and a hide before creation does nothing.
            if (bannerId == 0)
            {
                Debug.Log("SHOW BANNER: CREATE");
                bannerId = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
            }
            else
            {
                Debug.Log("SHOW BANNER: TRUE");
                UM_AdManager.ShowBanner(bannerId);
            }
        }
        else
        {
            Debug.Log("SHOW BANNER: FALSE");
            if (bannerId != 0)
            {
                UM_AdManager.HideBanner(bannerId);
            }
        }
    }
    public void ShowInterstitial()
    {
        Debug.Log("GoogleAds:ShowInterstitial :" + IsLoaded.ToString());
        // With nothing loaded the request is dropped with only a log, so AdsManager's AT_FORCE may
        // show nothing.
        if (IsLoaded)
        {
             UM_AdManager.ShowInterstitialAd();
        }
    }
	

	private void HandleOnInterstitialClosed() {			
        IsLoaded = false;
        // Loaded and LoadFail were already removed on load, so after InitializeActions all three
        // handlers are attached again.
        UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
        InitializeActions();
        UM_AdManager.LoadInterstitialAd ();
    }

    private void HandleOnInterstitialLoadFail(){			
		Debug.Log("GoogleAds:HandleOnInterstitialLoadFail");
		IsLoaded = false;	
		UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
		UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
		UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
		InitializeActions();
		UM_AdManager.LoadInterstitialAd ();
	}

    private void HandleOnInterstitialLoaded(){			
		Debug.Log("GoogleAds:HandleOnInterstitialLoaded");
		IsLoaded = true;
		// After this only Closed stays attached until the ad is dismissed.
		UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
		UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
	}

}
