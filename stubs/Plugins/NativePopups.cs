// Stand-in for the mobile native popup plug-in: each popup prints one line; the host answers the
// open dialog.
using UnityEngine;
using UnionAssets.FLE;

public enum MNDialogResult
{
    YES,
    NO,
}

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message)
    {
        Debug.Log("Popup: " + title + ": " + message);
    }
}

public class MobileNativeRateUs
{
    private string m_title;
    private string m_message;
    private string m_url;

    public MobileNativeRateUs(string title, string message)
    {
        m_title = title;
        m_message = message;
    }

    public void SetAppleId(string appleId)
    {
    }

    public void SetAndroidAppUrl(string url)
    {
        m_url = url;
    }

    public void Start()
    {
        Debug.Log("Rate us: " + m_title + ": " + m_message + " (" + m_url + ")");
    }
}

public class MobileNativeDialog : EventDispatcher
{
    static MobileNativeDialog()
    {
        Engine.Cleared += () => open = null;
    }

    /// <summary>
    /// The dialog on screen, which the host answers.
    /// </summary>
    public static MobileNativeDialog open { get; private set; }

    public MobileNativeDialog(string title, string message)
    {
        Debug.Log("Dialog: " + title + ": " + message + " [yes/no]");
        open = this;
    }

    public void Answer(MNDialogResult result)
    {
        open = null;
        dispatch("complete", result);
    }
}
