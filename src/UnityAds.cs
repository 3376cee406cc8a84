/*
 * Wraps Unity Ads. It initializes the SDK when supported and online, plays a video for a zone, and
 * reports through OnAdWatched whether the video finished. If Awake could not initialize, IsReady
 * retries it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class UnityAds : MonoBehaviourSingleton<UnityAds>
{
    private static string UNITY_ADS_ID = "YOUR_UNITY_ADS_GAME_ID";
    public Action<bool> OnAdWatched;

    bool init = false;
    void Awake()
    {
        if (_instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            Advertisement.debugLevel = Advertisement.DebugLevel.NONE;
            
            // init records that Initialize was called.
            if (Advertisement.isSupported && iOSBasicPlugin.IsInternet())
            {
                init = true;
                Advertisement.Initialize(UNITY_ADS_ID, false);
            }
            
        }
        else
            DestroyImmediate(gameObject);
    }

    public void Show(string zoneID)
    {
        Advertisement.Show(zoneID, new ShowOptions
        {
            resultCallback = result =>
            {
                if(OnAdWatched != null)
                    OnAdWatched(result == ShowResult.Finished);
            }
        });
    }

    public bool IsReady()
    {
        if (!init)
        {
            if (iOSBasicPlugin.IsInternet())
            {
                init = true;
                Advertisement.Initialize(UNITY_ADS_ID, false);
            }
            // The call that starts initialization reports false without asking the SDK. Later
            // calls use Advertisement.IsReady.
            return false;
        }
        return Advertisement.IsReady();
    }

}
