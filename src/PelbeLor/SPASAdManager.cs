/*
 * Controls ads across AdMob banners and interstitials and Chartboost, and also shows a rate-us
 * popup. Each network has to be switched on by its Init method. IsUseAdMob and IsUseChartBoost
 * turn false for good once no-ads mode is activated, either by a purchase or by PurchaseManager's
 * store check. Showing an interstitial passes through a request counter, a loaded flag, a minimum
 * time gap stored as a Unix timestamp in PlayerPrefs, and a random skip. The middle banner is
 * created after the bottom banner loads and is shown on demand.
 */
using System;

using UnityEngine;
using UnionAssets.FLE;
using PelbeLor.Library;
using PelbeLor.Library.Unity;


namespace PelbeLor
{
    public class SPASAdManager : TMonoSingleton<SPASAdManager>
    {
        private const string m_lastAdMobInterstisialTimeKey = "LastAdmobInterstisialTimeAd";

        /// <summary>
        /// Minimum minutes between interstitials, compared with the stored time of the last one
        /// shown.
        /// </summary>
        public int AdMobInterstiscialMinute = 2;
        /// <summary>
        /// The number of show requests that must be counted before an interstitial may appear.
        /// </summary>
        public int AdMobInterstiscialDelayCount = 3;


        private bool m_isUseAdMob;

        /// <summary>
        /// 0 is read as "no banner created yet" by the show and hide methods.
        /// </summary>
        private int m_adMobBannerId;
        private int m_adMobMiddleBannerId;


        private bool m_isUseChartBoost;

        private bool m_isNoAdModeActivate;


        private bool m_isInitRateUs;
        private string m_rateUsAppId = string.Empty;

        /// <summary>
        /// Counts every show request made while AdMob is in use and is never reset, so once it
        /// reaches the delay count, that check always passes.
        /// </summary>
        private int m_adMobInterstiscialRequestCount;
        private DateTime m_lastAdMobInterstisialTime;


        private bool m_isInterstitalLoaded;

        public bool IsUseAdMob { 
            get { return m_isUseAdMob && !m_isNoAdModeActivate;}
        }

        public bool IsUseChartBoost
        {
            get { return m_isUseChartBoost && !m_isNoAdModeActivate;}
        }

        public bool IsInitRateUs
        {
            get { return m_isInitRateUs; }
        }

        public override void Initialize()
        {
            if (PlayerPrefs.HasKey(m_lastAdMobInterstisialTimeKey))
            {
                // Reading back the time of the last interstitial keeps the gap in force across
                // restarts.
                m_lastAdMobInterstisialTime = Utility.ConvertFromUnixTimestamp(PlayerPrefs.GetInt(m_lastAdMobInterstisialTimeKey));
            }
            else
            {
                // On the first run the stored time is five minutes in the past, so with the
                // default 2-minute gap the time check passes at once.
                m_lastAdMobInterstisialTime = DateTime.UtcNow.AddMinutes(-5);

                PlayerPrefs.SetInt(m_lastAdMobInterstisialTimeKey, Utility.ConvertToUnixTimestamp(m_lastAdMobInterstisialTime));
            }
        }

        public void CheckNoAds()
        {
            if (PurchaseManager.Instance.IsNoAdsPurchased())
            {
                ActivateNoAds();
            }
        }

        public void ActivateNoAds()
        {
            m_isNoAdModeActivate = true;

            // The bottom banner is destroyed and the middle banner hidden; it is not shown again.
            HideAdMobBanner();
            HideAdMobMiddleBanner();
        }

        public void InitAdMob()
        {
            m_isUseAdMob = true;

            UM_AdManager.instance.Init();
            // Keeps the plugin's ad manager alive across scene loads.
            DontDestroyOnLoad(UM_AdManager.instance);

            // Without the controller no interstitial listener is added, so the loaded flag never
            // turns true and ShowAdMobInterstisial never shows an ad.
            if (GoogleMobileAd.controller != null)
            {
                GoogleMobileAd.controller.addEventListener("on_interstitial_ad_loaded", OnAdMobInterstitialLoaded);
                GoogleMobileAd.controller.addEventListener("on_interstitial_ad_failed_loading", OnAdMobInterstitialLoadFailed);
                GoogleMobileAd.controller.addEventListener("on_interstitial_ad_closed", OnAdMobInterstitialClosed);
            }
        }

        /// <summary>
        /// This runs when the bottom banner loads, and creates the middle banner only if it does
        /// not exist yet.
        /// </summary>
        public void OnAdMobBannerLoaded()
        {
            if (m_adMobMiddleBannerId == 0)
            {
                LoadAdMobMiddleBanner();
            }
        }

        public void ShowAdMobBanner(TextAnchor anchor = TextAnchor.LowerCenter, GADBannerSize bannerSize = GADBannerSize.SMART_BANNER)
        {
            if (!IsUseAdMob)
            {
                return;
            }

            // Each call creates a new banner and replaces the stored id.
            m_adMobBannerId = UM_AdManager.instance.CreateAdBanner(anchor, bannerSize, true, OnAdMobBannerLoaded, null);
        }

        public void HideAdMobBanner()
        {
            if (m_adMobBannerId != 0)
            {
                UM_AdManager.instance.DestroyBanner(m_adMobBannerId);
            }
        }

        public void LoadAdMobMiddleBanner()
        {
            // Created in the centre at medium-rectangle size with no callbacks;
            // ShowAdMobMiddleBanner displays it once it has loaded.
            m_adMobMiddleBannerId = UM_AdManager.instance.CreateAdBanner(TextAnchor.MiddleCenter, GADBannerSize.MEDIUM_RECTANGLE, false, null, null);
        }

        public void ShowAdMobMiddleBanner()
        {
            if (!IsUseAdMob)
            {
                return;
            }

            // A first call may only create the banner and then return at the load check; a later
            // call shows it.
            if (m_adMobMiddleBannerId == 0)
            {
                LoadAdMobMiddleBanner();
            }

            if (!UM_AdManager.instance.IsBannerLoaded(m_adMobMiddleBannerId))
            {
                return;
            }

            UM_AdManager.instance.ShowBanner(m_adMobMiddleBannerId);
        }

        public void HideAdMobMiddleBanner()
        {
            if (m_adMobMiddleBannerId != 0)
            {
                UM_AdManager.instance.HideBanner(m_adMobMiddleBannerId);
            }
        }

        public GoogleMobileAdBanner GetMiddleBanner()
        {
            // Returns null until the middle banner exists and has loaded.
            if (m_adMobMiddleBannerId != 0 && UM_AdManager.instance.IsBannerLoaded(m_adMobMiddleBannerId))
            {
                return GoogleMobileAd.controller.GetBanner(m_adMobMiddleBannerId);
            }

            return null;
        }

        public void OnAdMobInterstitialLoaded()
        {
            m_isInterstitalLoaded = true;
        }

        public void OnAdMobInterstitialLoadFailed()
        {
            // A failed load is retried immediately.
            LoadAdMobInterstitial();
        }

        public void OnAdMobInterstitialClosed()
        {
            // Showing uses up the interstitial, so the loaded flag is cleared and the next one is
            // requested.
            m_isInterstitalLoaded = false;

            LoadAdMobInterstitial();
        }

        public void LoadAdMobInterstitial()
        {
            UM_AdManager.instance.LoadInterstiticalAd();
        }

        public void ShowAdMobInterstisial()
        {
            if (!IsUseAdMob)
            {
                return;
            }


            // Trace with the defaults (delay count 3): request 1 counts 1 and is blocked by the
            // delay check; request 2 counts 2, starts a load and returns; request 3 counts 3,
            // passes the delay check and goes on to the time and random checks.
            m_adMobInterstiscialRequestCount++;

            // retry load
            if (m_adMobInterstiscialRequestCount == 2)
            {
                LoadAdMobInterstitial();
                return;
            }

            // not loaded interstiticial
            if (!m_isInterstitalLoaded)
            {
                return;
            }

            // delay count
            if (AdMobInterstiscialDelayCount > m_adMobInterstiscialRequestCount)
            {
                return;
            }

            // check time
            if (AdMobInterstiscialMinute >= (DateTime.UtcNow - m_lastAdMobInterstisialTime).TotalMinutes)
            {
                return;
            }

            // The integer Range gives 0 to 4, so one in five otherwise eligible requests is
            // skipped.
            if (UnityEngine.Random.Range(0, 5) == 0)
            {
                return;
            }



            // The time is saved before the ad is shown and stored in PlayerPrefs, so the gap holds
            // even if the app closes.
            m_lastAdMobInterstisialTime = DateTime.UtcNow;

            PlayerPrefs.SetInt(m_lastAdMobInterstisialTimeKey, Utility.ConvertToUnixTimestamp(m_lastAdMobInterstisialTime));

            UM_AdManager.instance.ShowInterstiticalAd();
        }

        public void InitChartBoost()
        {
            m_isUseChartBoost = true;

            // Caches both ad types ahead of time so they are ready when shown.
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            ChartboostSDK.Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default);
        }

        public void ShowChartBoostInterstiscial()
        {
            if (!IsUseChartBoost)
            {
                return;
            }

            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }

        public void ShowChartBoostMoreApps()
        {
            Debug.Log("Show More Apps 1");

            Debug.Log("Show More Apps 2");
            // Unlike the interstitial, this is not gated by IsUseChartBoost or no-ads mode.
            ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
        }

        public void InitRateUs(string appId)
        {
            m_isInitRateUs = true;

            m_rateUsAppId = appId;
        }

        public void ShowRateUsPopup()
        {
            // Nothing shows until InitRateUs has supplied an app id.
            if (!IsInitRateUs)
            {
                return;
            }

            MobileNativeRateUs rateUs = new MobileNativeRateUs("Like this game?", "Please rate to support future updates!");
            rateUs.SetAppleId(m_rateUsAppId);
            // Android takes the store link to the same id.
            rateUs.SetAndroidAppUrl("market://details?id=" + m_rateUsAppId);
            rateUs.Start();
        }

        public bool OnBackPressed()
        {
            // SystemManager skips its own back-key callbacks when this returns true.
            return ChartboostSDK.CBExternal.onBackPressed();
        }

        public void OnNoAdsPurchase()
        {
            ActivateNoAds();
        }
    }
}
