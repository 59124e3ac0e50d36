using UnityEngine;

using PelbeLor;
using PelbeLor.Library.Unity;

/// <summary>
/// Starts the game: brings up the managers, the store and the ads, and starts the first build once
/// the camera's intro ends.
/// </summary>
public class GameManager : TMonoSingleton<GameManager> {
    public const string m_kNoAdsProductId = "no_ads";
    public const string m_kDonationProductId = "donation";
    public const string m_kInfiniteChocoProductId = "infinite_choco";
    public const string m_kRateUsAppId = "example.app.id";
    
    public Tower Tower = null;
    
    private void Start() {
        // Asking for each Instance brings that manager up through its Initialize.
        _ = SystemManager.Instance;
        _ = OptionManager.Instance;
        _ = TouchManager.Instance;
        _ = ScreenManager.Instance;
        _ = CameraManager.Instance;
        _ = UserManager.Instance;
        _ = UIManager.Instance;
        
        PurchaseManager.Instance.InitBasicProduct(m_kNoAdsProductId, m_kDonationProductId);
        PurchaseManager.Instance.SetPurchaseCallback(m_kDonationProductId, PurchaseManager.Instance.OnDonationPurchase);
        PurchaseManager.Instance.SetPurchaseCallback(m_kInfiniteChocoProductId, UserManager.Instance.CheckInfiniteChoco);
        
        SPASAdManager.Instance.InitAdMob();
        SPASAdManager.Instance.ShowAdMobBanner();
        SPASAdManager.Instance.LoadAdMobInterstitial();
        SPASAdManager.Instance.InitChartBoost();
        SPASAdManager.Instance.InitRateUs(m_kRateUsAppId);
    }
    
    /// <summary>
    /// Called when the camera's intro ends. Touch stays off until then.
    /// </summary>
    public void OnReadyStart() {
        Tower.ResetTower();
        StartBuild();
        TouchManager.Instance.isTouchEnabled = true;
    }
    
    public void StartBuild() {
        UIManager.Instance.OpenInGameUI();
        Tower.StartBuild();
        // The hint shows at floor 10, where every build starts.
        UIManager.Instance.SetTutorialProgress(10);
    }
}
