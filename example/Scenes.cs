/*
 * Registers a builder method for each scene name and sets the collision rule between the player
 * and her shots; loading a scene by name runs its builder. The menu and cutscenes build their own
 * UI, and the menu also calls Level.Common. Bedroom, Yard and City start with Level.Build, then
 * add their entrances, exits and own objects. Exits and entrances pair by transition name across
 * scenes: Bedroom's exit to Yard carries FromBedroom, and the Yard has an Entrance named
 * FromBedroom.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using static GameStart.Inspector;

namespace GameStart
{
    /// <summary>
    /// The scenes the scripts load, built in code as each scene would hold them. README.md gives
    /// their layouts.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The project's layers for the player (her children too) and for her shots, which the
        /// layer collision matrix keeps apart.
        /// </summary>
        public const int PlayerLayer = 6;
        public const int PlayerShotLayer = 7;

        public static void Register()
        {
            // Set before any scene is registered or loaded, so the rule holds in the first scene
            // built.
            Physics2D.IgnoreLayerCollision(PlayerLayer, PlayerShotLayer);
            // Each name must match the string the scripts load; Commands.Start loads "Game Menu".
            Engine.RegisterScene("Game Menu", GameMenu);
            Engine.RegisterScene("CutsceneOne", CutsceneOne);
            Engine.RegisterScene("Bedroom", Bedroom);
            Engine.RegisterScene("Yard", Yard);
            Engine.RegisterScene("City", City);
            Engine.RegisterScene("CutsceneTwo", CutsceneTwo);
        }

        private static void GameMenu()
        {
            var menu = Create("Menu", 0f, 0f);
            Label(menu, "Title", "The Witch's Pin");
            GameObject start = Button(menu, "StartButton", "Start");
            GameObject load = Button(menu, "ContinueButton", "Continue");
            GameObject reset = Button(menu, "ResetButton", "Reset");
            Button(menu, "QuitButton", "Quit");
            // Both pop-ups start inactive. Buttons receives them together with the start, continue
            // and reset buttons.
            GameObject resetPopUp = Create("ResetPopUp", 0f, 0f, menu, active: false);
            Label(resetPopUp, "ResetQuestion", "Delete your saved game?");
            Button(resetPopUp, "ConfirmResetButton", "Delete");
            Button(resetPopUp, "CancelResetButton", "Cancel");
            GameObject loadPopUp = Create("LoadPopUp", 0f, 0f, menu, active: false);
            Button(loadPopUp, "LoadSaveButton", "Continue saved game");
            Button(loadPopUp, "LoadAutoSaveButton", "Continue from autosave");
            Button(loadPopUp, "CloseLoadButton", "Back");
            Add<Buttons>(menu, ("startButton", start), ("loadButton", load), ("resetButton", reset),
                ("resetPopUp", resetPopUp), ("loadPopUp", loadPopUp));

            var audio = Create("AudioPlayer", 0f, 0f);
            Add<AudioSource>(audio);
            Add<AudioPlayer>(audio);
            // This MusicSlider has the same tag as the pause menu's, so "slider MusicSlider" also
            // works in the menu.
            Bar(Create("Settings", 0f, 0f), "MusicSlider", 1f, 1f, "MusicSlider");
            Level.Common();
        }

        private static void CutsceneOne()
        {
            var cutscene = Create("Cutscene", 0f, 0f);
            Add<TextMeshProUGUI>(cutscene, ("text", "Night falls, and the witch's pin is gone..."));
            // waitTime and sceneName are set as named fields; sceneName is Bedroom.
            Add<CutSceneOne>(cutscene, ("waitTime", 5f), ("sceneName", "Bedroom"));
            GameObject skip = Button(cutscene, "SkipButton", "Skip");
            // Skip goes on the button's own object.
            Add<Skip>(skip);
        }

        private static void CutsceneTwo()
        {
            var cutscene = Create("Cutscene", 0f, 0f);
            Add<TextMeshProUGUI>(cutscene, ("text", "With the pin back, the witch sleeps soundly."));
            Add<CutSceneTwo>(cutscene, ("waitTime", 3f));
        }

        private static void Bedroom()
        {
            // The player starts at the origin, two units above the FromYard entrance.
            Level.Build(0f, 0f);
            Level.Entrance(0f, -2f, "FromYard");
            // The exit is a 2 by 1 trigger at (0, -4), below the entrance, and its FromBedroom
            // name matches the Yard's first Entrance.
            Level.Exit(0f, -4f, 2f, 1f, "Yard", "FromBedroom");

            var bed = Create("Bed", -3f, 1f);
            Art(bed, "bed");
            Box(bed, 1.2f, 1f, false);
            Add<Sleep>(bed);

            Level.Npc("Cat", 3f, 1f, Talk("Cat", 1.5f,
                "Meow! You lost your pin again?",
                "Look in the yard, past the runes.",
                "And be careful of the slimes."));
            Level.Sign("Diary", 0f, 3f, Writing(false,
                "Day 1: I lost my silver pin in the yard.",
                "The runes guard it. Light them both."));

            var chest = Create("Chest", -3f, -2f);
            Art(chest, "chest-closed");
            Box(chest, 1f, 1f, false);
            // The chest starts with closed art; openedSprite is a new Sprite named "chest-open".
            Add<Chest>(chest, ("openedSprite", new Sprite("chest-open")));
        }

        private static void Yard()
        {
            // The player starts at (0, -3), exactly on the FromBedroom entrance.
            GameObject player = Level.Build(0f, -3f);
            Level.Entrance(0f, -3f, "FromBedroom");
            Level.Exit(0f, -5f, 1.5f, 1f, "Bedroom", "FromYard");
            Level.Entrance(10f, 3f, "FromCity");
            // The exit to City is a 1 by 4 trigger at x = 11, two units past the CityGate trigger
            // at x = 9.
            Level.Exit(11f, 0f, 1f, 4f, "City", "FromYard");

            var autoSave = Create("AutoSave", 0f, 0f);
            Add<AutoSave>(autoSave, ("Name", "Game saved"), ("iconImage", new Sprite("save")));

            var mana = Create("ManaPotion", -3f, -1f);
            Art(mana, "potion");
            Box(mana, 0.6f, 0.6f, true);
            var pickup = Add<ManaItemsManager>(mana, ("onManaIncrease", new UnityEvent()));
            // The listener is attached to the event created just above. It reaches ManaManager
            // through the static Instance, not through a stored reference.
            pickup.onManaIncrease.AddListener(() => ManaManager.Instance.IncreaseMana(20));

            // Thorns are marked only by the Hazards tag and a trigger box; no component is added.
            var thorns = Create("Thorns", -3f, 1.5f, tag: "Hazards");
            Art(thorns, "thorns");
            Box(thorns, 1f, 1f, true);

            var tree = Create("Tree", 0f, 1.5f);
            Art(tree, "tree");
            Box(tree, 1.5f, 2f, true);
            Add<ObjectFade>(tree);

            var feather = Create("Feather", 3f, 1.5f);
            Art(feather, "feather");
            Add<Rigidbody2D>(feather);
            Add<FloatEffect>(feather);

            // The three points are children of FireflyPath, whose transform BFFStateManager
            // receives as waypointParent.
            var path = Create("FireflyPath", 0f, 0f);
            Create("FireflyPoint1", -7f, 3f, path);
            Create("FireflyPoint2", -5f, 4f, path);
            Create("FireflyPoint3", -6f, 5f, path);
            var firefly = Create("Firefly", -6f, 3f);
            Art(firefly, "firefly");
            Add<BFFStateManager>(firefly, ("myAnimator", Add<Animator>(firefly)), ("rb", Add<Rigidbody2D>(firefly)),
                ("waypointParent", path.transform));

            // Four objects tagged Waypoint, at the corners of the rectangle from (7, -11) to (11,
            // -8).
            foreach (Vector2 point in new[] { new Vector2(7f, -8f), new Vector2(11f, -8f), new Vector2(11f, -11f), new Vector2(7f, -11f) })
            {
                Create("Waypoint", point.x, point.y, tag: "Waypoint");
            }

            // Two runes at y = 4 on either side of x = 0. The rocks at y = 6 get both of them in
            // the list passed to PathBlocked.
            var runes = new List<StoneRune> { Rune("RuneLeft", -1.5f), Rune("RuneRight", 1.5f) };
            var blocked = Create("BlockedPath", 0f, 6f);
            Art(blocked, "rocks");
            Box(blocked, 3f, 1f, false);
            Add<PathBlocked>(blocked, ("stoneRunes", runes));

            var pin = Create("Pin", 0f, 8f);
            Art(pin, "pin");
            Box(pin, 0.5f, 0.5f, false);
            Add<Pin>(pin, ("Name", "Silver pin"));

            var gate = Create("CityGate", 9f, 0f);
            Art(gate, "gate");
            Box(gate, 1f, 4f, true);
            Add<CityEntrance>(gate, ("dialogueData", Talk("Gate", 0.8f, "The gate is shut. Find the pin!")));
        }

        private static StoneRune Rune(string name, float x)
        {
            var rune = Create(name, x, 4f);
            Box(rune, 0.8f, 0.8f, false);
            // The lit and unlit sprites are children at the rune's own spot. Lit starts at alpha
            // 0, so Status lists it with " alpha 0.00" while only the unlit art shows.
            SpriteRenderer lit = Art(Create(name + "Lit", x, 4f, rune), "rune-lit");
            lit.color = new Color(1f, 1f, 1f, 0f);
            SpriteRenderer unlit = Art(Create(name + "Unlit", x, 4f, rune), "rune");
            return Add<StoneRune>(rune, ("activeSprite", lit), ("nonActiveStone", unlit));
        }

        private static void City()
        {
            // The player starts at (-1, 0) on the FromYard entrance, two units right of the exit
            // back to the Yard.
            Level.Build(-1f, 0f);
            Level.Entrance(-1f, 0f, "FromYard");
            Level.Exit(-3f, 0f, 1f, 2f, "Yard", "FromCity");

            Level.Npc("Baker", 3f, 1f, Talk("Baker", 0.9f,
                "Welcome to the city, little witch!",
                "Nice pin. Now go home and get some sleep."));
            // The notice passes true for randomize, while the Bedroom diary passes false.
            Level.Sign("Notice", 0f, 3f, Writing(true,
                "Bread at dawn.",
                "Beware of slimes after dark.",
                "Lost: one broom. Ask at the bakery."));
        }
    }
}
