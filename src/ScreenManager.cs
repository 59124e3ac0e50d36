using UnityEngine;

using PelbeLor.Library.Unity;

public delegate void ScreenCallbackFunction();

/// <summary>
/// Plays the full-screen white flash and the fever frame, and runs callbacks at the peak and end of
/// the flash.
/// </summary>
public class ScreenManager : TMonoSingleton<ScreenManager> {
    private Animator m_anim = null;
    private ScreenCallbackFunction m_whiteInCallback = null;
    private ScreenCallbackFunction m_whiteOutCallback = null;
    
    private bool m_isSplash = false;
    private GameObject m_feverFrame;
    
    public bool IsInSplash {
        get { return m_isSplash; }
    }
    
    public override void Initialize() {
        m_anim = GetComponent<Animator>();
        m_isSplash = false;
        m_feverFrame = GameObject.Find("FeverFrame");
        m_feverFrame.SetActive(false);
    }
    
    /// <summary>
    /// Starting a new flash replaces any callbacks still pending from an earlier one.
    /// </summary>
    public void Splash(ScreenCallbackFunction wiCallback, ScreenCallbackFunction woCallback) {
        m_anim.Play("WhiteInOut");
        
        m_whiteInCallback = wiCallback;
        m_whiteOutCallback = woCallback;
        
        m_isSplash = true;
    }
    
    /// <summary>
    /// Called from the flash animation; the callback is cleared before it runs, so it runs at most
    /// once per Splash and may start another Splash.
    /// </summary>
    public void OnWhiteInCallback() {
        if (null != m_whiteInCallback) {
            ScreenCallbackFunction callback = m_whiteInCallback;
            m_whiteInCallback = null;
            callback();
        }
    }
    
    /// <summary>
    /// Ends the splash state even when no callback was given, so IsInSplash always resets once the
    /// flash finishes. Both are done before the callback runs, so that it may start another Splash.
    /// </summary>
    public void OnWhiteOutCallback() {
        ScreenCallbackFunction callback = m_whiteOutCallback;
        m_whiteOutCallback = null;
        m_isSplash = false;
        
        if (null != callback) {
            callback();
        }
    }
    
    public void ShowFeverAppear() {
        m_feverFrame.SetActive(true);
        m_feverFrame.GetComponent<AudioSource>().Play();
    }
    
    /// <summary>
    /// Only plays the exit animation; the frame stays active here.
    /// </summary>
    public void ShowFeverDisappear() {
        Animator anim = m_feverFrame.GetComponent<Animator>();
        anim.Play("Fever_Disappear");
    }
}
