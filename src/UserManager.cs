using UnityEngine;

using PelbeLor;
using PelbeLor.Library.Unity;

/// <summary>
/// The player's data: choco, the dinosaurs owned and chosen, best score, best streak and games
/// played. Each change is saved to PlayerPrefs at once, so it survives a restart.
/// </summary>
public class UserManager : TMonoSingleton<UserManager> {
    private const string m_kChocoKey = "Choco";
    private const string m_kDinoKey = "Dino";
    private const string m_kCurrentDinoKey = "CurrentDino";
    private const string m_kBestScoreKey = "BestScore";
    private const string m_kMaxSuperKey = "MaxSuper";
    private const string m_kGamePlayedKey = "GamePlayed";
    
    private bool m_isInfiniteChoco;
    
    public int CurrentDino {
        get { return PlayerPrefs.GetInt(m_kCurrentDinoKey, 1); }
    }
    
    public int BestScore {
        get { return PlayerPrefs.GetInt(m_kBestScoreKey, 0); }
    }
    
    public override void Initialize() {
        CheckInfiniteChoco();
    }
    
    /// <summary>
    /// While infinite choco is bought, every price is affordable and spending takes nothing.
    /// </summary>
    public void CheckInfiniteChoco() {
        m_isInfiniteChoco = PurchaseManager.Instance.IsProductPurchased(GameManager.m_kInfiniteChocoProductId);
    }
    
    public bool CheckEnoughChoco(int choco) {
        return m_isInfiniteChoco || choco <= PlayerPrefs.GetInt(m_kChocoKey, 0);
    }
    
    public void ChangeChoco(int delta) {
        if (m_isInfiniteChoco && 0 > delta) {
            return;
        }
        
        PlayerPrefs.SetInt(m_kChocoKey, PlayerPrefs.GetInt(m_kChocoKey, 0) + delta);
    }
    
    /// <summary>
    /// Dinosaur 1 is owned from the start.
    /// </summary>
    public bool IsHaveDino(int id) {
        return 1 == id || 1 == PlayerPrefs.GetInt(m_kDinoKey + id, 0);
    }
    
    public void AddDino(int id) {
        PlayerPrefs.SetInt(m_kDinoKey + id, 1);
    }
    
    public void SetCurrentDino(int id) {
        PlayerPrefs.SetInt(m_kCurrentDinoKey, id);
    }
    
    public void ApplyScore(int feet) {
        if (BestScore < feet) {
            PlayerPrefs.SetInt(m_kBestScoreKey, feet);
        }
    }
    
    public void ApplyMaxSuper(int super) {
        if (PlayerPrefs.GetInt(m_kMaxSuperKey, 0) < super) {
            PlayerPrefs.SetInt(m_kMaxSuperKey, super);
        }
    }
    
    public void IncreaseGamePlayed() {
        PlayerPrefs.SetInt(m_kGamePlayedKey, PlayerPrefs.GetInt(m_kGamePlayedKey, 0) + 1);
    }
}
