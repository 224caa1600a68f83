using System;
using UnityEngine;

namespace GameStart
{
    /// <summary>
    /// Starts the game at "Game Menu" and plays the commands read from standard input.
    /// Application.persistentDataPath is the folder given by --data, else GAME_DATA_PATH, else the
    /// stand-in's default (~/.local/share/witch-game).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int data = Array.IndexOf(args, "--data");
            string folder = data >= 0 && data + 1 < args.Length ? args[data + 1] : Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            if (!string.IsNullOrEmpty(folder))
            {
                Application.persistentDataPath = folder;
            }

            Commands.Start();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Commands.Run(line);
            }
            return 0;
        }
    }
}
