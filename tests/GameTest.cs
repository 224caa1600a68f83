using System;
using System.IO;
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
