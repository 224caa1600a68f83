using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        private static readonly string[] SaveFiles =
            { "MySaveData.json", "AutoSaveData.json", "UpdatedSceneData.json", "SceneSaveSnapshot.json", "SceneAutoSaveSnapshot.json" };

        [Fact]
        public void ResetDeletesTheSaveFilesAndTheMenuShowsStartAgain()
        {
            foreach (string name in SaveFiles)
            {
                File.WriteAllText(SavedFile(name), "{\"currentScene\":\"Yard\"}");
            }
            SceneManager.LoadScene("Game Menu");
            Do("wait 0.1");
            Assert.Contains("text ResetButton: Reset", Status());

            Do("button Buttons.ResetGame");

            foreach (string name in SaveFiles)
            {
                Assert.False(File.Exists(SavedFile(name)), name);
            }
            string status = Status();
            Assert.Contains("text StartButton: Start", status);
            Assert.DoesNotContain("ContinueButton", status);
        }
    }
}
