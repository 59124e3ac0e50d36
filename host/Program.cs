using System;

/// <summary>
/// The start: builds the scene and plays it with typed commands from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene.Build();
        Phone.Run(Console.In);
    }
}
