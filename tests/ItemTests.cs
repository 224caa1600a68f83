/*
 * Checks pickups and world interactables in the running game by scripted input. Each test starts a
 * new game and reaches its target only through timed walks from the start. It then drives key
 * presses and waits through Do and checks manager values, spawned clones, shown UI text and the
 * log. Because every position comes from walk durations, moving a scene object or changing walk
 * speed changes what each test reaches.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ItemTests : GameTest
    {
        [Fact]
        public void FoodHealsBelowFullHealthAndGoesButAtFullHealthItsDialoguePlays()
        {
            NewGame();
            WalkToYard();
            Walk("a", 3f);
            Do("key e", "wait 2");
            // At full health the food does not heal: the "not hungry" line shows and all three
            // food clones remain.
            Assert.Equal("I'm not hungry right now.", Shown("DialogueText"));
            Assert.Equal(3, Spawned("Food(Clone)").Length);
            Do("key e");

            Walk("w", 4f);
            Do("wait 1");
            // Health reads 8 after the northward walk, so the food is now below full health and
            // applies. One apple takes health from 8 to 9 and leaves two of the three clones.
            Assert.Equal(8, HealthManager.Instance.Health);
            Walk("s", 4f);
            Do("key e", "key e", "wait 0.1");

            Assert.Equal(9, HealthManager.Instance.Health);
            Assert.Equal(2, Spawned("Food(Clone)").Length);
            Assert.Equal("Apple", Shown("PickUpName"));
            // The pick-up name is shown as "Apple" and is cleared again within three seconds.
            Do("wait 3");
            Assert.Null(Shown("PickUpName"));
        }

        [Fact]
        public void CoinAddsToTheScoreAndGoesAndTheCoinQuestCompletesAtAThousand()
        {
            NewGame();
            WalkToYard();
            Walk("w", 2f);
            Walk("d", 1.5f);
            Do("key e", "key e", "wait 0.1");
            // Of the six coins the yard spawns, one is gone and the score reads 110, even though
            // interact was pressed twice.
            Assert.Equal(110, ScoreManager.Instance.Score);
            Assert.Equal(5, Spawned("Coin(Clone)").Length);
            Assert.Equal("Coin", Shown("PickUpName"));
            Assert.NotNull(GameObject.Find("CoinQuestOpen"));

            // Setting the score directly to 900 makes the next coin land exactly on the threshold:
            // 900 + 100 = 1000. CoinQuestOpen must be gone at that point, since GameObject.Find
            // returns only active objects, and CoinQuestDone must be present.
            ScoreManager.Instance.Score = 900;
            Walk("d", 1f);
            Do("key e", "wait 0.1");
            Assert.Equal(1000, ScoreManager.Instance.Score);
            Assert.NotNull(GameObject.Find("CoinQuestDone"));
            Assert.Null(GameObject.Find("CoinQuestOpen"));
        }

        [Fact]
        public void ChestOpensOnceAndItsSpriteChanges()
        {
            NewGame();
            Walk("a", 3f);
            Walk("s", 1f);
            Do("key e", "key e");

            Assert.Equal("chest-open", GameObject.Find("Chest").GetComponent<SpriteRenderer>().sprite.name);
            // Interact is pressed twice, but the log must hold exactly one "Chest Opened!", so an
            // already open chest does nothing more.
            Assert.Single(Regex.Matches(Log, "Chest Opened!"));
        }

        [Fact]
        public void LightingEveryRuneOpensTheBlockedPathAndALitRuneStaysLit()
        {
            NewGame();
            WalkToYard();
            Walk("w", 6.2f);
            Walk("a", 0.5f);
            Do("key e", "wait 0.1", "key e", "wait 0.1");
            // Two presses on the first rune activate it once, and one lit rune alone leaves
            // BlockedPath in place.
            Assert.Single(Regex.Matches(Log, "Activated!"));
            Assert.NotNull(GameObject.Find("BlockedPath"));

            Walk("d", 1f);
            Do("key e", "wait 0.1");
            Assert.Contains("All runes activated. Opening path!", Log);
            Assert.Null(GameObject.Find("BlockedPath"));
            Do("wait 5");
            // Five seconds after all runes are lit, the right rune's alpha is still 1 to three
            // decimals, so a lit rune does not fade back.
            Assert.Equal(1f, GameObject.Find("RuneRightLit").GetComponent<SpriteRenderer>().color.a, 3);
        }

        [Fact]
        public void PinShowsItsIconCompletesItsQuestAndRemovesTheCityGate()
        {
            NewGame();
            WalkToYard();
            Walk("w", 10.5f);
            // The pin icon is disabled until the pin is picked up.
            Assert.False(GameObject.Find("PinIcon").GetComponent<UnityEngine.UI.Image>().enabled);
            Do("key e", "wait 0.1");

            // A single interact sets PinIsFound, enables the icon, shows the name, completes the
            // quest and removes both the city gate and the pin.
            Assert.True(StateOfPinMenu.Instance.PinIsFound);
            Assert.True(GameObject.Find("PinIcon").GetComponent<UnityEngine.UI.Image>().enabled);
            Assert.Equal("Silver pin", Shown("PickUpName"));
            Assert.NotNull(GameObject.Find("PinQuestDone"));
            Assert.Null(GameObject.Find("CityGate"));
            Assert.Null(GameObject.Find("Pin"));
        }
    }
}
