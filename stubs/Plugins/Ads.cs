// Stand-in for the mobile ad plug-in (AdMob banners and interstitials): no ad network is reached.
// Each ad loads at once and prints what a phone would show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

public enum GADBannerSize
{
    SMART_BANNER,
    MEDIUM_RECTANGLE,
}

public class GoogleMobileAdBanner
{
    public int id;
}

public class GoogleMobileAdController : EventDispatcher
{
    private Dictionary<int, GoogleMobileAdBanner> m_banners = new Dictionary<int, GoogleMobileAdBanner>();

    public GoogleMobileAdBanner GetBanner(int id)
    {
        return m_banners.TryGetValue(id, out GoogleMobileAdBanner banner) ? banner : null;
    }

    internal Dictionary<int, GoogleMobileAdBanner> banners
    {
        get { return m_banners; }
    }
}

public static class GoogleMobileAd
{
    private static GoogleMobileAdController m_controller;

    public static GoogleMobileAdController controller
    {
        get { return PlugInObject.Get(ref m_controller); }
    }
}

public class UM_AdManager : MonoBehaviour
{
    private static UM_AdManager m_instance;

    private int m_lastBannerId;

    public static UM_AdManager instance
    {
        get { return PlugInObject.Get(ref m_instance); }
    }

    public void Init()
    {
    }

    /// <summary>
    /// Gives a new id; the banner loads at once and shows if asked.
    /// </summary>
    public int CreateAdBanner(TextAnchor anchor, GADBannerSize size, bool show, Action onLoaded, Action onFailed)
    {
        int id = ++m_lastBannerId;
        GoogleMobileAd.controller.banners[id] = new GoogleMobileAdBanner { id = id };
        Debug.Log("Ad: banner " + id + " created (" + size + ", " + anchor + ")");
        if (show)
        {
            ShowBanner(id);
        }
        if (null != onLoaded)
        {
            // This stub calls onLoaded before returning and never calls onFailed, unlike the real
            // plug-in, which loads over the network and reports later.
            onLoaded();
        }
        return id;
    }

    public void ShowBanner(int id)
    {
        Debug.Log("Ad: banner " + id + " shown");
    }

    public void HideBanner(int id)
    {
        Debug.Log("Ad: banner " + id + " hidden");
    }

    public void DestroyBanner(int id)
    {
        GoogleMobileAd.controller.banners.Remove(id);
        Debug.Log("Ad: banner " + id + " destroyed");
    }

    public bool IsBannerLoaded(int id)
    {
        return null != GoogleMobileAd.controller.GetBanner(id);
    }

    public void LoadInterstiticalAd()
    {
        GoogleMobileAd.controller.dispatch("on_interstitial_ad_loaded");
    }

    public void ShowInterstiticalAd()
    {
        Debug.Log("Ad: interstitial shown");
        // This stub dispatches closed right after showing; a real interstitial closes only when
        // the player dismisses it.
        GoogleMobileAd.controller.dispatch("on_interstitial_ad_closed");
    }
}
