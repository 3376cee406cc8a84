/*
 * Routes ad requests either to a Unity Ads video or to a Google interstitial, and tells listeners
 * when a rewarded video was finished. Awake takes both ad singletons, puts them under this object,
 * shows the banner unless saved data turns ads off, and subscribes to the video result. Show
 * stores the requested type, which onAdWatched reads and then resets.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class AdsManager : MonoBehaviourSingleton<AdsManager>
{

    public enum ADS_TYPE
    {
        AT_INVALID,
        AT_REWARD,
		AT_FORCE
	}

    private UnityAds unityAds;
    private GoogleAds googleAds;
    private ADS_TYPE type;

    public Action OnAdWatchedReward;

    void Awake()
    {
        // Only the first instance wires things up; a later copy destroys itself, so the banner and
        // callbacks are not set up twice.
        if (_instance == null)
        {
            DontDestroyOnLoad(gameObject);
            unityAds = UnityAds.Instance;
            googleAds = GoogleAds.Instance;
            unityAds.gameObject.transform.parent = gameObject.transform;
            googleAds.gameObject.transform.parent = gameObject.transform;

            if (!PersistenceData.Instance.SaveData.noAds)
            {
				googleAds.ShowBanner();
			}
           
            unityAds.OnAdWatched += onAdWatched;
        }
        else
            DestroyImmediate(gameObject);
    }

    public void HideBanner()
    {
        googleAds.ShowBanner(false);
    }

    public void Show(ADS_TYPE t)
    {
        type = t;

        // AT_INVALID and AT_REWARD play Unity video in different zones, and only when it is ready.
        // AT_FORCE skips that check. For example, AT_REWARD while Unity is not ready falls through
        // to the error log.
        if (type == ADS_TYPE.AT_INVALID && unityAds.IsReady())
        {
            unityAds.Show("defaultZone");
        }
        else if (type == ADS_TYPE.AT_REWARD && unityAds.IsReady())
        {
            unityAds.Show("rewardedVideoZone");
        }
		else if (type == ADS_TYPE.AT_FORCE)
        {
            googleAds.ShowInterstitial();
		}
		else
		{           
			Debug.LogError("Ads: No ads available");
		}
	}

    public bool IsReady()
    {
        return unityAds.IsReady();
    }

    void onAdWatched(bool watched)
    {
        if (type == ADS_TYPE.AT_REWARD && watched)
        {
            if (OnAdWatchedReward != null)
                OnAdWatchedReward();
        }
        // Resetting means a later video result cannot pay out under a stale AT_REWARD.
        type = ADS_TYPE.AT_INVALID;
    }

}
