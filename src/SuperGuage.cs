/*
 * Shows a gauge sprite for a super count and turns on the Activate child at 5 and above. Below 6
 * it restarts the tween animations from the beginning. The count is clamped to 5 to index the
 * sprite array, so m_guageSprite needs at least six entries.
 */
using UnityEngine;

public class SuperGuage : MonoBehaviour
{
    public Sprite[]     m_guageSprite;

    GameObject          m_activate;

    UI2DSprite          m_sprite;
    
    void Awake ()
    {
        m_sprite = GetComponent<UI2DSprite>();
        // The GameObject needs a child named Activate, hidden until the count reaches 5.
        m_activate = transform.FindChild("Activate").gameObject;
        m_activate.SetActive(false);
	}
    
    public void SetProgress(int super)
    {
        m_activate.SetActive((super >= 5));

        // Trace: super 3 restarts the tweens, hides Activate and shows sprite 3; super 7 skips the
        // restart, shows Activate and shows sprite 5.
        if (super < 6)
        {
            gameObject.GetComponent<TweenWidth>().tweenFactor = 0f;
            gameObject.GetComponent<TweenHeight>().tweenFactor = 0f;
            gameObject.GetComponent<UITweener>().tweenFactor = 0f;

            gameObject.GetComponent<UITweener>().PlayForward();
            
            gameObject.GetComponent<TweenWidth>().ResetToBeginning();
            gameObject.GetComponent<TweenHeight>().ResetToBeginning();
            gameObject.GetComponent<UITweener>().ResetToBeginning();
        }

        if (super > 5)
            super = 5;

        m_sprite.sprite2D = m_guageSprite[super];
    }
}
