// The start: boots the game and plays it from typed commands, one a line, until quit or the input ends.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Boot();
        if (!Console.IsInputRedirected) Console.WriteLine(Commands.Run("help"));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            string output = Commands.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
        Host.Quit();
    }
}
