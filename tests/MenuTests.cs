/*
 * Drives the main menu scene through its buttons. It covers which buttons show with and without a
 * save file, the load and reset pop-ups, new game and skip into the bedroom, reset, continue
 * without a save, quit, and the stored music volume. Save files are written straight to SavedFile
 * paths, and then the menu scene is reloaded. Status() text lines of the form "text Name: Label"
 * are checked for buttons that must be present or absent.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>
        /// The reset test seeds each of these files and then expects every one of them deleted.
        /// </summary>
        private static readonly string[] SaveFiles =
            { "MySaveData.json", "AutoSaveData.json", "UpdatedSceneData.json", "SceneSaveSnapshot.json", "SceneAutoSaveSnapshot.json" };

        /// <summary>
        /// Writes a minimal save naming the Yard scene and reloads the menu so its buttons reflect
        /// that file. The short wait lets the reloaded scene run before the caller inspects it.
        /// </summary>
        private void WriteSave()
        {
            File.WriteAllText(SavedFile("MySaveData.json"), "{\"currentScene\":\"Yard\"}");
            SceneManager.LoadScene("Game Menu");
            Do("wait 0.1");
        }

        [Fact]
        public void MenuShowsStartWithoutASaveAndContinueWithOneAndItsPopUpsOpenAndClose()
        {
            // A run with no save file shows Start and no Continue.
            string status = Status();
            Assert.Contains("text StartButton: Start", status);
            Assert.DoesNotContain("ContinueButton", status);

            WriteSave();
            status = Status();
            Assert.DoesNotContain("StartButton", status);
            Assert.Contains("text ContinueButton: Continue", status);
            Assert.Contains("text ResetButton: Reset", status);

            Do("button Buttons.LoadPopUp");
            Assert.Contains("text LoadAutoSaveButton", Status());
            // Hiding the load pop-up removes the autosave button before the reset pop-up adds its
            // question.
            Do("button Buttons.LoadHide", "button Buttons.ResetPopUp");
            Assert.DoesNotContain("LoadAutoSaveButton", Status());
            Assert.Contains("text ResetQuestion", Status());
            Do("button Buttons.ResetHide");
            Assert.DoesNotContain("ResetQuestion", Status());

            Do("button Buttons.Quit");
            // Quit is observed through Engine.QuitRequested.
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void NewGameDeletesTheSaveAndPlaysTheCutsceneIntoTheBedroom()
        {
            WriteSave();
            Do("button Buttons.NewGame");
            Assert.False(File.Exists(SavedFile("MySaveData.json")));
            // New game removes MySaveData.json at once. The cutscene still runs at 4.5 seconds and
            // gives way to the bedroom by 5.1 seconds.
            Assert.Equal("CutsceneOne", Scene);

            Do("wait 4.5");
            Assert.Equal("CutsceneOne", Scene);
            Do("wait 0.6");
            Assert.Equal("Bedroom", Scene);
            Assert.NotNull(Player);
        }

        [Fact]
        public void SkipGoesToTheBedroomAtOnce()
        {
            Do("button Buttons.NewGame", "button Skip.SkipScene");
            Assert.Equal("Bedroom", Scene);
        }

        [Fact]
        public void ResetDeletesTheSaveFilesAndTheMenuShowsStartAgain()
        {
            foreach (string name in SaveFiles)
            {
                File.WriteAllText(SavedFile(name), "{\"currentScene\":\"Yard\"}");
            }
            // WriteSave rewrites MySaveData.json and reloads the menu, so Continue and Reset are
            // showing when reset is pressed.
            WriteSave();

            Do("button Buttons.ResetGame");

            foreach (string name in SaveFiles)
            {
                Assert.False(File.Exists(SavedFile(name)), name);
            }
            string status = Status();
            Assert.Contains("text StartButton: Start", status);
            Assert.DoesNotContain("ContinueButton", status);
        }

        [Fact]
        public void ContinueWithTheSaveGoneWarnsAndShowsStartAgain()
        {
            WriteSave();
            // The file is deleted after the menu already shows Continue. Pressing it must log the
            // warning, stay on the menu and switch the menu back to Start.
            File.Delete(SavedFile("MySaveData.json"));

            Do("button Buttons.MySaveGame");

            Assert.Contains("Warning: No save file to continue!", Log);
            Assert.Equal("Game Menu", Scene);
            Assert.Contains("text StartButton: Start", Status());
        }

        [Fact]
        public void MusicSliderSetsTheVolumeAndStoresIt()
        {
            Do("slider MusicSlider 0.4");

            // The slider value reaches the AudioSource within three decimals and is written to
            // PlayerPrefs.json. After Relaunch both the volume and the stored value are still 0.4.
            Assert.Equal(0.4f, GameObject.Find("AudioPlayer").GetComponent<AudioSource>().volume, 3);
            Assert.Contains("\"MusicVolume\":0.4", File.ReadAllText(SavedFile("PlayerPrefs.json")));

            Relaunch();
            Assert.Equal(0.4f, GameObject.Find("AudioPlayer").GetComponent<AudioSource>().volume, 3);
            Assert.Contains("\"MusicVolume\":0.4", File.ReadAllText(SavedFile("PlayerPrefs.json")));
        }
    }
}
