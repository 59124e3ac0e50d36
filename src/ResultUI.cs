/*
 * Fills the result screen's score text and best-score line.
 */
using UnityEngine;

using PelbeLor.Library.Unity;

public class ResultUI : MonoBehaviour {
    private UILabel m_labelScore;
    private UILabel m_labelBest;
    
    private void Awake() {
        m_labelScore = transform.FindChild("LabelScore").GetComponent<UILabel>();
        m_labelBest = transform.FindChild("LabelBest").GetComponent<UILabel>();
    }
    
    public void SetResult(int feet) {
        m_labelScore.text = "Your Dinosaur reaches\n" + feet + " ft in height!";
        
        int bestScore = UserManager.Instance.BestScore;
        // Only equality is checked, so New Best shows whenever the stored best already equals this
        // score, including a tie with an earlier run.
        if (bestScore == feet) {
            m_labelBest.text = "New Best!";
        } else {
            m_labelBest.text = "Best " + bestScore + " ft";
        }
    }
}
