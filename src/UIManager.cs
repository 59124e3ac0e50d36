/*
 * Singleton that, on first Instance access, looks up the five panels under "UI Root" once. After
 * that it forwards score, tutorial, effect, super and result updates to InGameUI and ResultUI, and
 * shows or hides the panels. Initialize needs "UI Root" and each named child to exist already, and
 * each child but the three plain panels must carry its component.
 */
using UnityEngine;

using PelbeLor.Library.Unity;

/// <summary>
/// Passes the game's calls to the UI panels under "UI Root" and shows or hides them.
/// </summary>
public class UIManager : TMonoSingleton<UIManager> {
    private InGameUI m_inGameUI;
    private ResultUI m_resultUI;
    private GameObject m_readyBoosterUI;
    private GameObject m_gameBoosterUI;
    private GameObject m_bottomUI;
    
    public override void Initialize() {
        // FindChild also reaches the hidden panels, which GameObject.Find cannot.
        Transform root = GameObject.Find("UI Root").transform;
        m_inGameUI = root.FindChild("InGameUI").GetComponent<InGameUI>();
        m_resultUI = root.FindChild("ResultUI").GetComponent<ResultUI>();
        m_readyBoosterUI = root.FindChild("ReadyBoosterUI").gameObject;
        m_gameBoosterUI = root.FindChild("GameBoosterUI").gameObject;
        m_bottomUI = root.FindChild("BottomUI").gameObject;
    }
    
    public void SetScore(int score) {
        m_inGameUI.SetScore(score);
    }
    
    public void SetTutorialProgress(int floor) {
        m_inGameUI.SetTutorialProgress(floor);
    }
    
    public void EffectMessage(string message, int fontSize) {
        m_inGameUI.EffectMessage(message, fontSize);
    }
    
    public void SetSuperProgress(int super) {
        m_inGameUI.SetSuperProgress(super);
    }
    
    public void SetResult(int feet) {
        m_resultUI.SetResult(feet);
    }
    
    /// <summary>
    /// Toggling flips the panel's own active flag, so two calls in a row restore its first state.
    /// </summary>
    public void ToggleResultUI() {
        toggle(m_resultUI.gameObject);
    }
    
    public void ToggleBottomUI() {
        toggle(m_bottomUI);
    }
    
    public void ToggleReadyBoosterUI() {
        toggle(m_readyBoosterUI);
    }
    
    public void ToggleGameBoosterUI() {
        toggle(m_gameBoosterUI);
    }
    
    public void CloseInGameUI() {
        // The tweens are reset before the panel is hidden, so it starts from the beginning when
        // OpenInGameUI shows it again.
        m_inGameUI.ResetTween();
        m_inGameUI.gameObject.SetActive(false);
    }
    
    public void OpenInGameUI() {
        m_inGameUI.gameObject.SetActive(true);
    }
    
    private void toggle(GameObject panel) {
        panel.SetActive(!panel.activeSelf);
    }
}
