using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the phone that the game runs on: runs frames, passes taps, clicks and the back key, and
/// answers dialogs. The console start and the tests both drive the game through it.
/// </summary>
public static class Phone
{
    public static void Wait(int frames)
    {
        for (int i = 0; i < frames && !Application.isQuitRequested; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Touches the middle of the screen for one frame.
    /// </summary>
    public static void Tap()
    {
        Input.Press(new Vector3(Screen.width / 2, Screen.height / 2));
        Engine.Frame();
        Input.Release();
    }

    /// <summary>
    /// Clicks an active button; false where there is none or it is disabled.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject target = GameObject.Find(name);
        UIButton button = null == target ? null : target.GetComponent<UIButton>();
        if (null == button || !button.isEnabled)
        {
            Console.WriteLine(null == button ? "No button " + name + " on screen." : name + " is disabled.");
            return false;
        }
        foreach (Action click in button.onClick.ToArray())
        {
            click();
        }
        Engine.Frame();
        return true;
    }

    public static void Back()
    {
        Input.Hold(KeyCode.Escape);
        Engine.Frame();
        Input.Release();
    }

    public static void Answer(MNDialogResult result)
    {
        if (null == MobileNativeDialog.open)
        {
            Console.WriteLine("No dialog is open.");
            return;
        }
        MobileNativeDialog.open.Answer(result);
        Engine.Frame();
    }

    /// <summary>
    /// The screen as lines: each shown label with its text, each shown sprite with its place and
    /// width in world units, each UI image, each animation with its clip, and the buttons.
    /// </summary>
    public static List<string> Show()
    {
        List<string> lines = new List<string>();
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
        {
            if (0.0f < label.alpha && 0 < label.text.Length)
            {
                lines.Add(string.Format("label {0}: {1}", label.name, label.text.Replace("\n", "\\n")));
            }
        }
        foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
        {
            if (null != sprite.sprite && 0.0f < sprite.color.a)
            {
                Vector3 position = sprite.transform.position;
                float width = sprite.sprite.texture.width * sprite.transform.localScale.x / 100.0f;
                lines.Add(string.Format(CultureInfo.InvariantCulture, "sprite {0} ({1}): x {2:0.00}, y {3:0.00}, width {4:0.00}", sprite.name, sprite.sprite.name, position.x, position.y, width));
            }
        }
        foreach (UI2DSprite image in UnityEngine.Object.FindObjectsOfType<UI2DSprite>())
        {
            if (null != image.sprite2D)
            {
                lines.Add(string.Format("image {0}: {1}", image.name, image.sprite2D.name));
            }
        }
        List<string> buttons = new List<string>();
        foreach (UIButton button in UnityEngine.Object.FindObjectsOfType<UIButton>())
        {
            buttons.Add(button.name + (button.isShownEnabled ? string.Empty : " (greyed)"));
        }
        lines.Add("buttons: " + string.Join(", ", buttons));
        foreach (Animator animator in UnityEngine.Object.FindObjectsOfType<Animator>())
        {
            if (animator.enabled && null != animator.playingClip)
            {
                lines.Add(string.Format("animation {0}: {1}{2}", animator.name, animator.playingClip, animator.isClipEnded ? " (ended)" : string.Empty));
            }
        }
        return lines;
    }

    /// <summary>
    /// Runs typed commands, one a line, until quit, the end of the input, or the game quits.
    /// </summary>
    public static void Run(TextReader input)
    {
        string line;
        while (!Application.isQuitRequested && null != (line = input.ReadLine()))
        {
            string[] words = line.Trim().Split(' ', 2);
            try
            {
                if (!run(words[0], 1 < words.Length ? words[1] : string.Empty))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
        Engine.Quit();
        Console.WriteLine("Quit.");
    }

    private static bool run(string command, string argument)
    {
        switch (command)
        {
            case "wait":
                Wait(int.Parse(argument));
                break;
            case "tap":
                Tap();
                break;
            case "click":
                Click(argument);
                break;
            case "back":
                Back();
                break;
            case "yes":
                Answer(MNDialogResult.YES);
                break;
            case "no":
                Answer(MNDialogResult.NO);
                break;
            case "show":
                foreach (string line in Show())
                {
                    Console.WriteLine(line);
                }
                break;
            case "quit":
                return false;
            case "":
                break;
            default:
                Console.WriteLine("Unknown command: " + command + " (wait N, tap, click NAME, back, yes, no, show, quit)");
                break;
        }
        return true;
    }
}
