// Stand-in for the NGUI user interface kit: widgets, tweens, buttons, the UI camera and
// NGUIMath. Nothing is drawn: each widget keeps what the game sets, and the host reads it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1.0f;
    public int width;
    public int height;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public int fontSize;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UIPanel : MonoBehaviour
{
    public float width;
}

/// <summary>
/// Every frame while enabled, the factor moves by deltaTime / duration in the tween's direction,
/// stops at 0 or 1, and the value from it is applied.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float tweenFactor;
    public float duration = 1.0f;

    private float m_direction = 1.0f;

    public void PlayForward()
    {
        m_direction = 1.0f;
        enabled = true;
    }

    /// <summary>
    /// Plays toward `to` from the start, else back toward `from`.
    /// </summary>
    public void Toggle()
    {
        m_direction = 0.0f == tweenFactor ? 1.0f : -1.0f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        tweenFactor = 0.0f < m_direction ? 0.0f : 1.0f;
        Apply(tweenFactor);
    }

    private void Update()
    {
        tweenFactor = Math.Clamp(tweenFactor + m_direction * Time.deltaTime / duration, 0.0f, 1.0f);
        Apply(tweenFactor);
        if (tweenFactor == (0.0f < m_direction ? 1.0f : 0.0f))
        {
            enabled = false;
        }
    }

    protected abstract void Apply(float factor);

    protected static float Lerp(float from, float to, float factor)
    {
        return from + (to - from) * factor;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1.0f;
    public float to = 1.0f;

    protected override void Apply(float factor)
    {
        GetComponent<UIWidget>().alpha = Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1.0f, 1.0f, 1.0f);
    public Vector3 to = new Vector3(1.0f, 1.0f, 1.0f);

    protected override void Apply(float factor)
    {
        transform.localScale = new Vector3(Lerp(from.x, to.x, factor), Lerp(from.y, to.y, factor), Lerp(from.z, to.z, factor));
    }
}

public class TweenWidth : UITweener
{
    public int from;
    public int to;

    protected override void Apply(float factor)
    {
        GetComponent<UIWidget>().width = (int)Math.Round(Lerp(from, to, factor));
    }
}

public class TweenHeight : UITweener
{
    public int from;
    public int to;

    protected override void Apply(float factor)
    {
        GetComponent<UIWidget>().height = (int)Math.Round(Lerp(from, to, factor));
    }
}

/// <summary>
/// The host fills the click list, and runs it when it clicks the button.
/// </summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public List<Action> onClick = new List<Action>();

    /// <summary>
    /// Whether the button is drawn enabled or greyed.
    /// </summary>
    public bool isShownEnabled { get; private set; } = true;

    public void UpdateColor(bool isEnabled, bool immediate)
    {
        isShownEnabled = isEnabled;
    }
}

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    /// <summary>
    /// No widget layout exists here, so no touch ever lands on a widget.
    /// </summary>
    public static bool Raycast(Vector3 screenPosition, out RaycastHit hit)
    {
        hit = new RaycastHit();
        return false;
    }
}

public static class NGUIMath
{
    /// <summary>
    /// The bounds of the widget on `content`: its width and height times that transform's scale.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        UIWidget widget = content.GetComponent<UIWidget>();
        return new Bounds { size = new Vector3(widget.width * content.localScale.x, widget.height * content.localScale.y) };
    }
}
