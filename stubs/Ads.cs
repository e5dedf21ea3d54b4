// Stand-ins for the ad services (Unity Ads, AppLovin and the two AdMob managers): no network, only the
// members the game calls. Each call that requests, shows or removes an ad prints one line saying so.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// Always true in this stub; in Unity Ads it is true only once an ad has loaded.
        /// </summary>
        public static bool IsReady()
        {
            return true;
        }

        public static void Show()
        {
            Debug.Log("ad: Unity Ads ad shown");
        }
    }
}

public static class AppLovin
{
    // The game time at which the rewarded video being loaded is ready; below zero while none is loading.
    public static float videoReadyAt = -1f;

    public static void InitializeSdk()
    {
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
    }

    public static void SetRewardedVideoUsername(string username)
    {
    }

    public static bool IsIncentInterstitialReady()
    {
        return videoReadyAt >= 0f && videoReadyAt <= Time.time;
    }

    public static void LoadRewardedInterstitial()
    {
        if (videoReadyAt < 0f)
        {
            Debug.Log("ad: rewarded video requested");
            videoReadyAt = Time.time + 1f;
        }
    }

    public static void ShowRewardedInterstitial()
    {
        Debug.Log("ad: rewarded video shown");
        videoReadyAt = -1f;
    }
}

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    void Awake()
    {
        instance = this;
    }

    public void RequestBanner()
    {
        Debug.Log("ad: banner requested");
    }

    public void RequestBanner2()
    {
        Debug.Log("ad: banner 2 requested");
    }

    public void ShowBanner()
    {
        Debug.Log("ad: banner shown");
    }

    public void ShowBanner2()
    {
        Debug.Log("ad: banner 2 shown");
    }

    public void destroy_banner()
    {
        Debug.Log("ad: banner removed");
    }

    public void destroy_banner2()
    {
        Debug.Log("ad: banner 2 removed");
    }

    public void ShowInterstitial()
    {
        Debug.Log("ad: AdMob interstitial shown");
    }
}

public class InterstitialAdTest : MonoBehaviour
{
    public static InterstitialAdTest instance;
    public bool isLoaded = true;

    void Awake()
    {
        instance = this;
    }

    public void ShowInterstitial()
    {
        Debug.Log("ad: InterstitialAdTest interstitial shown");
        isLoaded = false;
    }
}
