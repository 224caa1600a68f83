// Stand-in for Unity: UnityEngine.Application. The start and the tests set persistentDataPath.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "witch-game");

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
            set { dataFolder = value; }
        }

        public static string dataPath => AppContext.BaseDirectory;

        /// <summary>
        /// Nothing exits here: this only sets the flag that the driving loop checks.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }
}
