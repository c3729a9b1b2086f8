// The host: does the engine's part for the game's scripts. It builds the scenes (Scenes.cs),
// starts on the welcome screen, runs frames and turns typed commands (Commands.cs) into what a
// player's touch, the physics or an animation would send.
using System;
using UnityEngine;

public static class Program
{
    // Registers the scenes, opens the saved data and shows the welcome screen's first frame.
    public static void Start(string prefsPath)
    {
        Scenes.Register();
        Engine.Reset(prefsPath);
        Engine.Load("SniperWelcome");
        Engine.Step();
    }

    public static void Main()
    {
        Start(null);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            Commands.Run(line);
        }
    }
}
