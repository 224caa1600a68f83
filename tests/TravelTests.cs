/*
 * Checks scene travel and saving: the yard's initial spawns, exits with fade, per-scene state kept
 * in UpdatedSceneData.json, the city and bed progress flags, the autosave on entering the yard,
 * and continue from a manual or autosave. Tests reach exits by timed walks and inspect scenes,
 * positions, spawned clones and the JSON files. Some assertions compare file text exactly, so they
 * depend on the written JSON format, such as a space after each colon.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TravelTests : GameTest
    {
        /// <summary>
        /// Converts each spawned object's position to Vector2, dropping z, in Spawned's order so
        /// arrays of Vector2 literals can be compared.
        /// </summary>
        private static Vector2[] Positions(string name)
        {
            return Spawned(name).Select(o => (Vector2)o.transform.position).ToArray();
        }

        [Fact]
        public void YardSpawnsTheShippedInitialObjects()
        {
            NewGame();
            WalkToYard();

            // Food sits at x -3, -4.5 and -6 on y -3. Range(2, 6) gives coins at x 2 through 7 on
            // y -1. Two slimes start with 5 health, and every coin is parented under SceneSpawner.
            Assert.Equal(new[] { new Vector2(-3f, -3f), new Vector2(-4.5f, -3f), new Vector2(-6f, -3f) }, Positions("Food(Clone)"));
            Assert.Equal(Enumerable.Range(2, 6).Select(x => new Vector2(x, -1f)), Positions("Coin(Clone)"));
            Assert.Equal(new[] { 5, 5 }, Spawned("Slime(Clone)").Select(o => o.GetComponent<SlimeManager>().Health));
            Assert.All(Spawned("Coin(Clone)"), o => Assert.Equal("SceneSpawner", o.transform.parent.gameObject.name));
        }

        [Fact]
        public void ExitFadesSavesLoadsTheNextSceneAtItsEntranceAndComingBackShowsTheYardAsLeft()
        {
            NewGame();
            Walk("s", 3.2f);
            // Half a second after reaching the exit the fade is over 0.3 alpha and the scene is
            // still Bedroom. A second later the Yard is loaded with the player at its entrance (0,
            // -3), and the bedroom's data has been written.
            Do("wait 0.5");
            Assert.True(GameObject.Find("FadeScreen").GetComponent<UnityEngine.UI.Image>().color.a > 0.3f);
            Assert.Equal("Bedroom", Scene);
            Do("wait 1");
            Assert.Equal("Yard", Scene);
            Assert.Equal(new Vector2(0f, -3f), (Vector2)Player.transform.position);
            Assert.Contains("\"sceneName\": \"Bedroom\"", File.ReadAllText(SavedFile("UpdatedSceneData.json")));

            Walk("w", 2f);
            Walk("d", 2f);
            // One coin is taken and, after the walk south, the left mouse button is pressed at
            // screen point (1200, 300); the walk back north then returns to the bedroom.
            Do("key e");
            Walk("a", 3.5f);
            Walk("s", 7f);
            Do("mouse 1200 300", "key mouse-left", "wait 1");
            Walk("d", 1.5f);
            Walk("w", 2.6f);
            Do("wait 2");
            Assert.Equal("Bedroom", Scene);
            // The bedroom entrance from the yard is (0, -2), and the camera matches the player 0.1
            // seconds after the load.
            Assert.Equal(new Vector2(0f, -2f), (Vector2)Player.transform.position);
            Do("wait 0.1");
            Assert.Equal((Vector2)Player.transform.position, (Vector2)Camera.main.transform.position);

            Walk("s", 1.6f);
            Do("wait 2");
            Assert.Equal("Yard", Scene);
            Assert.Equal(5, Spawned("Coin(Clone)").Length);
            Assert.Equal(3, Spawned("Food(Clone)").Length);
            // Back in the yard the state is restored as it was left: five coins, three food, and
            // one slime at 4 health out of two.
            Assert.Equal(new[] { 4, 5 }, Spawned("Slime(Clone)").Select(o => o.GetComponent<SlimeManager>().Health).OrderBy(h => h));
        }

        [Fact]
        public void ExitReplacesATruncatedSceneDataFile()
        {
            NewGame();
            // A truncated scene data file, cut off inside its array, must not stop the exit; the
            // file is rewritten and holds the bedroom's entry.
            File.WriteAllText(SavedFile("UpdatedSceneData.json"), "{\"scenes\": [");
            WalkToYard();
            Assert.Equal("Yard", Scene);
            Assert.Contains("\"sceneName\": \"Bedroom\"", File.ReadAllText(SavedFile("UpdatedSceneData.json")));
        }

        [Fact]
        public void EnteringTheCityMarksItCompletesTheCityQuestAndShowsTheHomeQuestAboveCompleteOnes()
        {
            NewGame();
            WalkToYard();
            Assert.Null(GameObject.Find("HomeQuest"));
            WalkToCity();

            Assert.Equal("City", Scene);
            // Entering the city sets CityBlocked, completes CityQuest and opens HomeQuest. In the
            // quest list the completed CityQuest comes last, below the open quest.
            Assert.True(CharacterManager.Instance.CityBlocked);
            Assert.NotNull(GameObject.Find("CityQuestDone"));
            Assert.NotNull(GameObject.Find("HomeQuestOpen"));
            Transform list = GameObject.Find("QuestList").transform;
            string[] order = Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).gameObject.name).ToArray();
            Assert.Equal("CityQuest", order.Last());
        }

        [Fact]
        public void BedRefusesBeforeTheCityAndAfterItSleepEndsTheGame()
        {
            NewGame();
            Walk("a", 3f);
            // Before the city the bed does not put the player to sleep.
            Do("key e", "wait 1");
            Assert.False(CharacterManager.Instance.IsSleeping);
            Walk("d", 3f);

            WalkToYard();
            WalkToCity();
            // A short walk left from the city entrance returns to the yard, and the long walk then
            // leads back into the bedroom.
            Walk("a", 1.2f);
            Do("wait 2");
            Assert.Equal("Yard", Scene);
            Walk("a", 10f);
            Walk("s", 8f);
            Do("wait 2");
            Assert.Equal("Bedroom", Scene);
            Walk("a", 3f);
            Do("key w 0.64", "key e", "wait 0.2");

            // Sleeping now succeeds, completes HomeQuest and plays WitchSleep. CutsceneTwo loads
            // after 5.1 seconds with exactly one "Sleeping" log entry, and 3.1 seconds later the
            // game logs its end and requests quit.
            Assert.True(CharacterManager.Instance.IsSleeping);
            Assert.NotNull(GameObject.Find("HomeQuestDone"));
            Assert.Equal("WitchSleep", Player.GetComponent<Animator>().stateName);
            Do("wait 5.1");
            Assert.Equal("CutsceneTwo", Scene);
            Assert.Single(Regex.Matches(Log, "Sleeping"));
            Do("wait 3.1");
            Assert.Contains("You finished the game!", Log);
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void EnteringTheYardShowsTheAutosaveNoticeAndWritesTheAutosaveAndItsSnapshot()
        {
            NewGame();
            WalkToYard();

            Assert.Equal("Game saved", Shown("PickUpName"));
            // The autosave holds the Yard scene and the entrance position (0, -3), and its
            // snapshot equals the scene data at that moment.
            SaveData autosave = JsonUtility.FromJson<SaveData>(File.ReadAllText(SavedFile("AutoSaveData.json")));
            Assert.Equal("Yard", autosave.currentScene);
            Assert.Equal(new Vector2(0f, -3f), autosave.playerPosition);
            Assert.Equal(File.ReadAllText(SavedFile("UpdatedSceneData.json")), File.ReadAllText(SavedFile("SceneAutoSaveSnapshot.json")));
        }

        [Fact]
        public void SaveThenContinueRestoresTheSceneThePlayerAndTheSnapshot()
        {
            NewGame();
            WalkToYard();
            Walk("w", 2f);
            Walk("d", 2f);
            Do("key e", "key mouse-left", "wait 0.5");
            Walk("a", 2f);
            Walk("w", 8.5f);
            Do("key e", "wait 0.1");
            Walk("a", 3f);
            Walk("s", 6.5f);
            Walk("s", 1f);
            // Before saving, the coin, the slime attack and the pin are done and health is 9.
            Assert.Equal(9, HealthManager.Instance.Health);
            Vector2 saved = Player.transform.position;
            int mana = ManaManager.Instance.Mana;
            Do("button MenuController.SaveGame");
            string snapshot = File.ReadAllText(SavedFile("SceneSaveSnapshot.json"));
            // The manual save writes a snapshot equal to the scene data at that moment. The later
            // exit changes the scene data, so the restore below can be told apart.
            Assert.Equal(File.ReadAllText(SavedFile("UpdatedSceneData.json")), snapshot);

            Walk("d", 3f);
            Walk("s", 4.5f);
            Do("wait 2");
            Assert.NotEqual(snapshot, File.ReadAllText(SavedFile("UpdatedSceneData.json")));

            Relaunch();
            Do("button Buttons.MySaveGame", "wait 0.1");
            Assert.Equal("Yard", Scene);
            Assert.Equal(saved, (Vector2)Player.transform.position);
            Assert.Equal(saved, (Vector2)Camera.main.transform.position);
            Assert.Equal(9, HealthManager.Instance.Health);
            Assert.Equal(110, ScoreManager.Instance.Score);
            Assert.Equal(mana, ManaManager.Instance.Mana);
            Assert.True(StateOfPinMenu.Instance.PinIsFound);
            Assert.Null(GameObject.Find("CityGate"));
            // Continue restores scene, position, camera, health, score, mana and pin state,
            // removes the city gate again, and puts the snapshot back as the scene data.
            Assert.Equal(snapshot, File.ReadAllText(SavedFile("UpdatedSceneData.json")));
        }

        [Fact]
        public void AutosaveContinueRestoresTheAutosavedGameAndCityFlag()
        {
            NewGame();
            WalkToYard();
            Do("button MenuController.SaveGame");
            WalkToCity();
            Walk("a", 1.2f);
            Do("wait 3");
            // Returning from the city lands the player near x 10 in the yard, which autosaves
            // there.
            Assert.Equal(10f, Player.transform.position.x, 1);

            Relaunch();
            Do("button Buttons.AutoSaveGame", "wait 0.1");
            Assert.Equal("Yard", Scene);
            // The autosave button restores that later autosave at (10, 3), not the earlier manual
            // save, along with CityBlocked and the autosave snapshot.
            Assert.Equal(new Vector2(10f, 3f), (Vector2)Player.transform.position);
            Assert.True(CharacterManager.Instance.CityBlocked);
            Assert.Equal(File.ReadAllText(SavedFile("SceneAutoSaveSnapshot.json")), File.ReadAllText(SavedFile("UpdatedSceneData.json")));
        }
    }
}
