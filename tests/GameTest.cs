using System;
using System.IO;
using System.Linq;
using GameStart;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Runs the start's game in a fresh engine with its own save folder, and keeps what it prints.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = Console.Out;

        protected GameTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Engine.Reset();
            Application.persistentDataPath = DataPath;
            CharacterManager.SetPause(false);
            Console.SetOut(output);
            Commands.Start();
        }

        protected string DataPath { get; }

        /// <summary>
        /// Everything printed since the test began.
        /// </summary>
        protected string Log => output.ToString();

        protected void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Commands.Run(command);
            }
        }

        protected string Status()
        {
            int start = output.GetStringBuilder().Length;
            Commands.Status();
            return output.ToString().Substring(start);
        }

        protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");

        protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        /// <summary>
        /// The active objects of that name, spawned copies included.
        /// </summary>
        protected static GameObject[] Spawned(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>(false).Select(t => t.gameObject).Where(o => o.name == name).ToArray();
        }

        /// <summary>
        /// The text the named UI object shows, or null while it is hidden.
        /// </summary>
        protected static string Shown(string name)
        {
            GameObject shown = GameObject.Find(name);
            return shown == null ? null : shown.GetComponent<TMPro.TMP_Text>().text;
        }

        /// <summary>
        /// Start, skip the cutscene, and stand in the Bedroom at (0, 0).
        /// </summary>
        protected void NewGame()
        {
            Do("button Buttons.NewGame", "button Skip.SkipScene", "wait 1");
        }

        /// <summary>
        /// From the Bedroom's start, through its exit to the Yard's entrance at (0, -3).
        /// </summary>
        protected void WalkToYard()
        {
            Do("key s 1.2", "wait 2.5");
        }

        /// <summary>
        /// From the Yard's entrance, past the city gate (it stops the player while its message
        /// shows) and through the exit to the City's entrance at (-1, 0).
        /// </summary>
        protected void WalkToCity()
        {
            Walk("w", 3f);
            Do("key d 2.3", "wait 2.2", "key d 0.6", "wait 2");
        }

        /// <summary>
        /// Holds a move key long enough to walk that many units (the first frame only starts
        /// walking).
        /// </summary>
        protected void Walk(string key, float units)
        {
            Do(FormattableString.Invariant($"key {key} {(units * 15f + 1f) / 60f}"), "wait 0.05");
        }

        /// <summary>
        /// As if the program were started anew on the same save folder.
        /// </summary>
        protected void Relaunch()
        {
            Engine.Reset();
            Application.persistentDataPath = DataPath;
            Commands.Start();
        }

        protected string SavedFile(string name)
        {
            return Path.Combine(DataPath, name);
        }

        public void Dispose()
        {
            Engine.Reset();
            Console.SetOut(console);
            Directory.Delete(DataPath, true);
        }
    }
}
