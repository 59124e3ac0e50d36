/*
 * Runs the in-game HUD. Awake looks up the NGUI labels and the super gauge by child path, and the
 * public methods then take score, tutorial, message and gauge updates. The tutorial opens when
 * floor 10 is reported and closes at floor 11. Tweens are replayed from their start on each
 * update, and ResetTween turns the message and tutorial tweens off.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour {
    private UILabel m_labelScore;
    private UILabel m_tutorial;
    private UILabel m_effectMessage;
    private GameObject m_message;
    private SuperGuage m_superGuage;
    
    private void Awake() {
        m_labelScore = transform.FindChild("LabelScore").gameObject.GetComponent<UILabel>();
        m_tutorial = transform.FindChild("LabelTutorial").gameObject.GetComponent<UILabel>();
        m_effectMessage = transform.FindChild("LabelEffectMessage").gameObject.GetComponent<UILabel>();
        m_superGuage = transform.FindChild("AnchorRight/SuperGuage").gameObject.GetComponent<SuperGuage>();
    }
    
	public void SetScore(int score){
		string sScore = score.ToString() + " ft";
		m_labelScore.text = sScore;

		// Zeroing the factor and resetting before PlayForward restarts the pulse even if the
		// previous one is still playing.
		m_labelScore.GetComponent<UITweener>().tweenFactor = 0;
		m_labelScore.GetComponent<UITweener>().ResetToBeginning();
		m_labelScore.GetComponent<UITweener>().PlayForward();
	}
    
    public void SetTutorialProgress(int floor) {
        if (11 == floor) {
            CloseTutorial();
        } else if (10 == floor) {
            OpenTutorial();
        }
    }
    
    /// <summary>
    /// Toggle reverses each tween's direction, so this one call both shows and hides the tutorial.
    /// </summary>
    public void ToggleTutorial() {
        m_tutorial.GetComponent<UITweener>().enabled = true;
        m_tutorial.GetComponent<TweenScale>().Toggle();
        m_tutorial.GetComponent<TweenAlpha>().Toggle();
    }
    
    public void OpenTutorial() {
        // Open and Close toggle only when alpha is not already at their end value; mid-tween,
        // alpha is between 0 and 1, so either one will toggle.
        if (1.0f > m_tutorial.alpha) {
            ToggleTutorial();
        }
    }
    
    public void CloseTutorial() {
        if (0.0f < m_tutorial.alpha) {
            ToggleTutorial();
        }
    }
    
    public void EffectMessage(string message, int fontSize) {
        m_effectMessage.GetComponent<UITweener>().enabled = true;
        
        m_effectMessage.text = message;
        m_effectMessage.fontSize = fontSize;
        // Full alpha and zeroed factors let a new message start fresh even over one that is still
        // fading.
        m_effectMessage.alpha = 1.0f;

        m_effectMessage.GetComponent<TweenAlpha>().tweenFactor = 0;
        m_effectMessage.GetComponent<TweenScale>().tweenFactor = 0;
        m_effectMessage.GetComponent<UITweener>().tweenFactor = 0;
        
        m_effectMessage.GetComponent<UITweener>().PlayForward();
        m_effectMessage.GetComponent<TweenAlpha>().ResetToBeginning();
		m_effectMessage.GetComponent<TweenScale>().ResetToBeginning();
        m_effectMessage.GetComponent<UITweener>().ResetToBeginning();
    }
    
    public void ResetTween() {
        m_effectMessage.GetComponent<UITweener>().enabled = false;
        m_tutorial.GetComponent<UITweener>().enabled = false;
    }
    
    public void SetSuperProgress(int super) {
        m_superGuage.SetProgress(super);
    }
}
