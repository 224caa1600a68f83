/*
 * Checks talking to an NPC, reading signs and the city gate message through the dialogue and sign
 * panels. Each test walks to its speaker, presses interact and then reads the shown texts, the
 * portrait, the log and the panel objects. Waits are chosen around the typing of each line: short
 * waits catch a line partway through, and about three seconds is used where a line must be
 * complete.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TalkTests : GameTest
    {
        [Fact]
        public void NpcTypesEachLineWithItsVoiceAndInteractCompletesAdvancesAndCloses()
        {
            NewGame();
            Walk("d", 2f);
            // After 0.2 seconds the first line is still typing: it starts with "Meow" but is not
            // complete, and the log shows the voice at pitch 1.5.
            Do("key e", "wait 0.2");
            Assert.Equal("Cat", Shown("DialogueName"));
            Assert.Equal("Cat-portrait", GameObject.Find("DialoguePortrait").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.StartsWith("Meow", Shown("DialogueText"));
            Assert.NotEqual("Meow! You lost your pin again?", Shown("DialogueText"));
            Assert.Contains("[sound] voice at pitch 1.5", Log);

            Do("key d 0.5");
            // Holding d during dialogue leaves x at 2 to one decimal, so the player cannot walk
            // while talking.
            Assert.Equal(2f, Player.transform.position.x, 1);

            // Interact during typing completes the line at once. The next press advances, and a
            // press after the last line closes the panel and clears IsDialogueActive.
            Do("key e");
            Assert.Equal("Meow! You lost your pin again?", Shown("DialogueText"));
            Do("key e", "wait 3");
            Assert.Equal("Look in the yard, past the runes.", Shown("DialogueText"));
            Do("key e", "wait 3", "key e");
            Assert.Null(GameObject.Find("DialoguePanel"));
            Assert.False(DialogueController.Instance.IsDialogueActive());
        }

        [Fact]
        public void InteractDuringAnAutoProgressWaitAdvancesOnlyOnce()
        {
            NewGame();
            // Making the first line auto-progress creates a wait during which interact is pressed.
            // 1.2 seconds later the second line is still typing. It starts with "Look" but is not
            // complete, which shows that the press and the auto-progress advanced only once
            // between them.
            Object.FindObjectOfType<NPC>().dialogueData.autoProgressLines[0] = true;
            Walk("d", 2f);
            Do("key e", "wait 2", "key e", "wait 1.2");
            Assert.StartsWith("Look", Shown("DialogueText"));
            Assert.NotEqual("Look in the yard, past the runes.", Shown("DialogueText"));
        }

        [Fact]
        public void SignShowsItsTextAndARandomizedSignOneOfItsLines()
        {
            NewGame();
            Walk("w", 2f);
            Do("key e", "wait 3");
            Assert.Equal("Day 1: I lost my silver pin in the yard.", Shown("SignText"));
            Do("key e", "wait 3");
            Assert.Equal("The runes guard it. Light them both.", Shown("SignText"));
            Do("key e");
            Assert.Null(GameObject.Find("SignPanel"));

            Walk("s", 2f);
            WalkToYard();
            WalkToCity();
            Walk("d", 1f);
            Walk("w", 2f);
            Do("key e", "wait 3");
            // The city sign shows one of its three lines, picked at random, so only membership is
            // checked.
            Assert.Contains(Shown("SignText"), new[] { "Bread at dawn.", "Beware of slimes after dark.", "Lost: one broom. Ask at the bakery." });
            Do("key e");
            Assert.Null(GameObject.Find("SignPanel"));
        }

        [Fact]
        public void CityGateBeforeThePinPlaysItsMessageAndClosesItAfterTwoSeconds()
        {
            NewGame();
            WalkToYard();
            Walk("w", 3f);
            // Holding d for 2.3 seconds reaches the gate before the pin is found. The gate's
            // message is complete 1.5 seconds later and closes 0.3 seconds after that, leaving the
            // player in the Yard.
            Do("key d 2.3");
            Assert.Equal("Gate", Shown("DialogueName"));
            Do("wait 1.5");
            Assert.Equal("The gate is shut. Find the pin!", Shown("DialogueText"));

            Do("wait 0.3");
            Assert.Null(GameObject.Find("DialoguePanel"));
            Assert.Equal("Yard", Scene);
        }
    }
}
