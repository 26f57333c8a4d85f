// The start: does the Unity player's part. It loads the start scene, then reads the typed commands
// (README.md) from standard input, one a line, until `quit` or the end of input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Player.Start();
        Commands commands = new Commands(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && commands.Run(line))
        {
        }
    }
}
