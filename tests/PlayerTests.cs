/*
 * Checks the player's movement, damage, death, pause menu and mana under held and timed input.
 * Commands such as "key d 1" hold a key for the given seconds, and "+" combines keys. After each
 * command the tests read the player's transform, velocity and animator state, the health and mana
 * managers, and the log. The death and hold tests run through theories, so each input pair goes
 * through the same setup and checks.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : GameTest
    {
        [Fact]
        public void HeldKeysWalkAndRunAndReleaseStops()
        {
            NewGame();
            // Shift alone for 0.2 seconds logs no "Running", so running needs movement as well.
            Do("key shift 0.2");
            Assert.DoesNotContain("Running", Log);
            Do("key d 1");
            Assert.InRange(Player.transform.position.x, 3.9f, 4.0f);

            Do("key shift+d 1");
            // One second of walking ends between x 3.9 and 4.0. One more second with shift ends
            // between 10.8 and 11, which is roughly 7 units against about 4.
            Assert.InRange(Player.transform.position.x, 10.8f, 11f);

            Do("wait 0.1");
            // Within 0.1 seconds of release the velocity is exactly zero and the last log line is
            // "Idling".
            Assert.Equal(Vector2.zero, Player.GetComponent<Rigidbody2D>().velocity);
            Assert.EndsWith("Idling", Log.TrimEnd());
        }

        [Fact]
        public void HazardHurtsAtOnceThenEachSecondUnlessDefending()
        {
            NewGame();
            WalkToYard();
            Walk("a", 3f);
            Walk("w", 4f);
            // The hazard hurts on arrival (full health to 9), then one point per second (9 to 7
            // after two seconds). Holding the right mouse button for three seconds keeps it at 7.
            Assert.Equal(9, HealthManager.Instance.Health);

            Do("wait 2");
            Assert.Equal(7, HealthManager.Instance.Health);

            Do("key mouse-right 3");
            Assert.Equal(7, HealthManager.Instance.Health);
        }

        [Fact]
        public void DefendingWhenASlimeArrivesBlocksTheHit()
        {
            NewGame();
            WalkToYard();
            Walk("d", 6f);
            // The right mouse button is held through the slime's arrival, so health stays at 10
            // with the slime within 0.8 units.
            Do("key mouse-right 4");

            Assert.Contains("Slime is chasing you!", Log);
            Assert.True(Vector2.Distance(GameObject.Find("Slime(Clone)").transform.position, Player.transform.position) < 0.8f);
            Assert.Equal(10, HealthManager.Instance.Health);
        }

        [Fact]
        public void AtZeroHealthThePlayerDiesAndTheGameReturnsToTheMenu()
        {
            NewGame();
            WalkToYard();
            Do("key f", "wait 2");
            Walk("a", 3f);
            Walk("w", 4f);
            // Nine more seconds on the hazard take health from 9 to 0 at one per second.
            Do("wait 9");
            Assert.Equal(0, HealthManager.Instance.Health);
            Assert.Equal("Death", Player.GetComponent<Animator>().stateName);

            // About 4.5 seconds after death the menu loads, with no player and no LightSpell clone
            // left from the earlier "key f".
            Do("wait 4.5");
            Assert.Equal("Game Menu", Scene);
            Assert.Null(Player);
            Assert.Null(GameObject.Find("LightSpell(Clone)"));
        }

        /// <summary>
        /// Health drops to zero after the first commands; no state or hold in progress may walk
        /// her on or enter death twice.
        /// </summary>
        [Theory]
        [InlineData("key d 0.5", "wait 0")]
        [InlineData("key d 0.5", "key d 0.5")]
        [InlineData("wait 0", "key d 0.5")]
        [InlineData("key shift+d 0.5", "key shift+d 0.5")]
        [InlineData("key escape", "key escape")]
        [InlineData("key mouse-left", "wait 0")]
        [InlineData("key f", "wait 0")]
        public void DeathWinsOverEverythingElseInItsFrame(string before, string after)
        {
            NewGame();
            Do(before);
            // Hurt(10) from a new game's 10 health lands at 0 right after the first command.
            HealthManager.Instance.Hurt(10);
            float x = Player.transform.position.x;
            Do(after, "wait 2.5");

            Assert.InRange(Player.transform.position.x - x, -0.2f, 0.2f);
            // The "^Dead" pattern with Multiline counts only log lines that begin with "Dead", so
            // exactly one death entry is allowed. The x check allows 0.2 units of drift after
            // death.
            Assert.Single(Regex.Matches(Log, "^Dead", RegexOptions.Multiline));
        }

        /// <summary>
        /// The menu opens during a hold, and after it closes she starts another hold while moving;
        /// the first hold's end must not switch her out of the second.
        /// </summary>
        [Theory]
        [InlineData("key mouse-left", "wait 0.2", "key f+d 1")]
        [InlineData("key mouse-right 0.3", "wait 0", "key f+d 1")]
        [InlineData("key f", "wait 1.8", "key mouse-left+d 0.4")]
        public void AHoldCutByTheMenuDoesNotSwitchStatesLater(string hold, string wait, string next)
        {
            NewGame();
            // Escape pressed twice opens and closes the pause menu while the first hold is still
            // in progress.
            Do(hold, wait, "key escape", "key escape");
            float x = Player.transform.position.x;
            Do(next);

            // The second hold is combined with d, yet the player may move at most 0.2 units during
            // it.
            Assert.InRange(Player.transform.position.x - x, -0.2f, 0.2f);
        }

        [Fact]
        public void ManaComesBackEveryFiveSecondsAndThePotionAddsMore()
        {
            NewGame();
            Do("key f", "wait 2");
            // "key f" leaves mana at 70 two seconds later, and 3.1 seconds later it is 71, one
            // point per regeneration tick.
            Assert.Equal(70, ManaManager.Instance.Mana);
            Do("wait 3.1");
            Assert.Equal(71, ManaManager.Instance.Mana);

            WalkToYard();
            Walk("a", 3f);
            Walk("w", 2f);
            // Mana reads 92 after the walk onto the potion, and the potion object is no longer
            // found.
            Assert.Equal(92, ManaManager.Instance.Mana);
            Assert.Null(GameObject.Find("ManaPotion"));
        }

        [Fact]
        public void EscapePausesWithTheMenuAndItsButtonsWork()
        {
            NewGame();
            Do("key escape", "wait 0.5");
            // Escape sets the time scale to 0 and shows the menu canvas with the quests page.
            Assert.Equal(0f, Time.timeScale);
            Assert.True(GameObject.Find("MenuCanvas").activeSelf);
            Assert.NotNull(GameObject.Find("QuestsPage"));

            // Tab index 1 hides the quests page and shows the settings page.
            Do("button TabController.ActivateTab 1");
            Assert.Null(GameObject.Find("QuestsPage"));
            Assert.NotNull(GameObject.Find("SettingsPage"));

            Do("button MenuController.SaveGame");
            Assert.True(File.Exists(SavedFile("MySaveData.json")));

            Do("key escape", "wait 0.5");
            // A second escape restores the time scale to 1 and the canvas is no longer found,
            // since GameObject.Find skips inactive objects.
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(GameObject.Find("MenuCanvas"));

            Do("button MenuController.MainMenu");
            Assert.Equal("Game Menu", Scene);
        }
    }
}
