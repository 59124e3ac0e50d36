/*
 * Drives a dinosaur selection panel that steps through ids, unlocks them and picks the current
 * one. Start finds the child buttons, icons and portrait, then shows the user's current dinosaur.
 * SetDino redraws every element from UserManager state for one id. The click handlers change
 * m_index or the user's ownership and selection, then redraw through UpdateDino, so m_index is the
 * state they all share.
 */
using UnityEngine;

public class DinosaurUI : MonoBehaviour
{
    private GameObject m_btLeft;
    private GameObject m_btRight;
    private GameObject m_btUnlock;
    private GameObject m_btSelect;

    private GameObject m_iconUnlock;
    private GameObject m_iconSelected;

    private DinoPortrait m_dino;

    private int m_index;

    // Use this for initialization
    void Start()
    {
        m_btLeft        = transform.FindChild("BtLeft").gameObject;
        m_btRight       = transform.FindChild("BtRight").gameObject;
        m_btUnlock      = transform.FindChild("BtUnlock").gameObject;
        m_btSelect      = transform.FindChild("BtSelect").gameObject;

        m_iconUnlock    = transform.FindChild("UnlockIcon").gameObject;
        m_iconSelected  = transform.FindChild("SelectedIcon").gameObject;
        m_dino          = transform.FindChild("Dino").gameObject.GetComponent<DinoPortrait>();

        m_index = UserManager.Instance.CurrentDino;

        SetDino(m_index);
    }

    public void SetDino(int id)    
    {
        m_dino.SetDino(id);

        // The arrows are hidden at the ends, which keeps stepping within 1..7 when the start index
        // lies there; for example, id 1 hides the left arrow.
        m_btLeft.SetActive(id > 1);
        m_btRight.SetActive(id < 7);

        m_btUnlock.SetActive(!UserManager.Instance.IsHaveDino(id));
        // The unlock button is greyed out and disabled when CheckEnoughChoco(49900) fails, the
        // same amount OnClickBtUnlcok charges.
        m_btUnlock.GetComponent<UIButton>().isEnabled = UserManager.Instance.CheckEnoughChoco(49900);
        m_btUnlock.GetComponent<UIButton>().UpdateColor(UserManager.Instance.CheckEnoughChoco(49900), true);        
        
        m_iconUnlock.SetActive(!UserManager.Instance.IsHaveDino(id));
        
        m_btSelect.SetActive(UserManager.Instance.IsHaveDino(id));
        // Selecting is disabled for the dinosaur that is already current.
        m_btSelect.GetComponent<UIButton>().isEnabled = UserManager.Instance.CurrentDino != id;
        m_btSelect.GetComponent<UIButton>().UpdateColor(UserManager.Instance.CurrentDino != id, true);        

        m_iconSelected.SetActive(UserManager.Instance.IsHaveDino(id) && UserManager.Instance.CurrentDino == id);
    }

    public void UpdateDino()
    {
        SetDino(m_index);
    }

    #region BUTTONS

    public void OnClickBtLeft()
    {
        // There is no bounds check here; the hidden arrow at id 1 is what stops the index going
        // lower.
        m_index--;
        UpdateDino();
    }

    public void OnClickBtRight()
    {
        m_index++;
        UpdateDino();
    }

    public void OnClickBtUnlcok()
    {
        // If the check fails, nothing is charged or changed.
        if (!UserManager.Instance.CheckEnoughChoco(49900))
        {
            return;
        }       

        UserManager.Instance.ChangeChoco(-49900);
        UserManager.Instance.AddDino(m_index);

        // A newly unlocked dinosaur becomes current before the redraw, so the selected icon shows
        // at once.
        select(m_index);

        UpdateDino();
    }

    public void OnClickBtSelect()
    {
        select(m_index);
        UpdateDino();
    }

    void select(int id)
    {
        UserManager.Instance.SetCurrentDino(id);
    }

    #endregion
}
