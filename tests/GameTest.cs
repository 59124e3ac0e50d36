using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a cleared scene and a new player, with what the game prints captured; a
/// script error printed by the engine fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter m_console;
    private readonly TextWriter m_errorConsole;
    private readonly StringWriter m_out = new StringWriter();
    private readonly StringWriter m_errors = new StringWriter();

    protected GameTest()
    {
        m_console = Console.Out;
        m_errorConsole = Console.Error;
        Console.SetOut(m_out);
        Console.SetError(m_errors);
        Engine.Clear();
        PlayerPrefs.DeleteAll();
    }

    public void Dispose()
    {
        Console.SetOut(m_console);
        Console.SetError(m_errorConsole);
        Assert.Equal(string.Empty, m_errors.ToString());
    }

    protected string Printed
    {
        get { return m_out.ToString(); }
    }

    protected static int Choco
    {
        get { return PlayerPrefs.GetInt("Choco"); }
    }

    /// <summary>
    /// Builds the scene and plays until the camera's intro has ended and the first floor slides.
    /// </summary>
    protected static void Start()
    {
        GameScene.Build();
        Phone.Wait(91);
    }

    protected static void Sees(params string[] lines)
    {
        List<string> screen = Phone.Show();
        foreach (string line in lines)
        {
            Assert.Contains(line, screen);
        }
    }

    protected static bool SeesStart(string start)
    {
        return Phone.Show().Exists(line => line.StartsWith(start));
    }

    protected static string Buttons()
    {
        return Phone.Show().Find(line => line.StartsWith("buttons: "));
    }

    /// <summary>
    /// The floors in full view, the top one first: the sliding floor, then the one below it (as
    /// wide as the sliding one), then a piece just cut off beside it.
    /// </summary>
    protected static List<Floor> Floors()
    {
        List<Floor> floors = new List<Floor>();
        foreach (Floor floor in UnityEngine.Object.FindObjectsOfType<Floor>())
        {
            if (1.0f <= floor.GetComponent<SpriteRenderer>().color.a)
            {
                floors.Add(floor);
            }
        }
        floors.Sort((a, b) => b.transform.position.y.CompareTo(a.transform.position.y));
        if (2 < floors.Count && floors[1].transform.position.y == floors[2].transform.position.y && floors[2].GetWidth() == floors[0].GetWidth())
        {
            floors.Reverse(1, 2);
        }
        return floors;
    }

    /// <summary>
    /// Pixels from the floor below to the sliding floor, positive to the right.
    /// </summary>
    protected static float Offset()
    {
        List<Floor> floors = Floors();
        return (floors[0].transform.position.x - floors[1].transform.position.x) * 100.0f;
    }

    /// <summary>
    /// Waits until the sliding floor is within [min, max] pixels of the floor below, then taps
    /// there; gives that offset.
    /// </summary>
    protected static float Land(float min, float max)
    {
        for (int i = 0; i < 600; i++)
        {
            Phone.Wait(1);
            float offset = Offset();
            if (min <= offset && offset <= max)
            {
                Phone.Tap();
                return offset;
            }
        }
        Assert.Fail("The floor never came within " + min + " to " + max + " px.");
        return 0.0f;
    }

    /// <summary>
    /// How far the top floor moves in one frame, in world units.
    /// </summary>
    protected static float Slide()
    {
        Transform top = Floors()[0].transform;
        float x = top.position.x;
        Phone.Wait(1);
        return Math.Abs(top.position.x - x);
    }

    /// <summary>
    /// Taps at once on each new floor until the game ends, then waits for the result.
    /// </summary>
    protected static void Lose()
    {
        for (int i = 0; i < 50 && null != GameObject.Find("InGameUI"); i++)
        {
            Phone.Tap();
        }
        Phone.Wait(40);
    }

    protected static void Restart()
    {
        Phone.Tap();
        Phone.Wait(40);
    }
}
