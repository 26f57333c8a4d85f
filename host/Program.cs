// The start: does the Unity player's part. It loads the start scene and plays its first second,
// then reads the typed commands (README.md) from standard input, one a line, until `quit`, the
// end of input or Application.Quit; leaving pauses the app first, as a phone does.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Player.Start();
        // The start scene's second: the profile loads and the menu comes up before the first command.
        Engine.Run(1f);
        Commands commands = new Commands(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && commands.Run(line))
        {
        }
        Engine.SendApplicationPause(true);
    }
}
