/*
 * Assembles the shared objects of a playable scene. Build makes the dialogue controller first
 * because the player's state manager needs it. It then makes the player with her HUD, both cameras
 * at her position, the Common managers plus the spawner, the sign and pickup UIs, the quest list
 * and the pause menu, and returns the player. Common is the part the menu scene also uses. Exit,
 * Entrance, Npc and Sign place each scene's own doors, characters and signs.
 */
using Cinemachine;
using UnityEngine;
using static GameStart.Inspector;

namespace GameStart
{
    /// <summary>
    /// What Bedroom, Yard and City each hold: the player with the HUD under it, the UI, the
    /// managers, the cameras and the spawner.
    /// </summary>
    public static class Level
    {
        public static GameObject Build(float playerX, float playerY)
        {
            // The controller is built first because Player wires it into PlayerStateManager.
            DialogueController dialogue = Dialogue();
            GameObject player = Player(playerX, playerY, dialogue);

            var mainCamera = Create("Main Camera", playerX, playerY, tag: "MainCamera");
            // Create puts z at 0, so the camera is moved back to z = -10 to sit behind the 2D
            // plane, over the player.
            mainCamera.transform.position = new Vector3(playerX, playerY, -10f);
            Add<Camera>(mainCamera);
            var virtualCamera = Create("Virtual Camera", playerX, playerY);
            virtualCamera.transform.position = new Vector3(playerX, playerY, -10f);
            // Follow is the player's transform, so the virtual camera tracks her.
            Add<CinemachineVirtualCamera>(virtualCamera, ("Follow", player.transform));
            Add<CameraController>(Create("CameraController", 0f, 0f));
            Add<SceneManagement>(Create("SceneManagement", 0f, 0f));

            Common();
            // Each prefab property builds its prefab on first read and returns the same object
            // afterwards.
            Add<SceneSpawner>(Create("SceneSpawner", 0f, 0f),
                ("foodPrefab", Prefabs.Food), ("goldPrefab", Prefabs.Gold), ("slimePrefab", Prefabs.Slime));
            Add<GameMenuLoader>(Create("GameMenuLoader", 0f, 0f));

            var text = Create("TextController", 0f, 0f);
            // Panels start inactive. Each controller is handed its panel and the empty label
            // inside it.
            GameObject signPanel = Create("SignPanel", 0f, 0f, text, active: false);
            Add<TextController>(text, ("dialoguePanel", signPanel), ("dialogueText", Label(signPanel, "SignText", "")));

            var pickUp = Create("ItemPickUp", 0f, 0f);
            GameObject popUp = Create("PickUpPopUp", 0f, 0f, pickUp, active: false);
            Add<ItemPickUpUIController>(pickUp, ("popUp", popUp),
                ("itemNameText", Label(popUp, "PickUpName", "")), ("itemIcon", Picture(popUp, "PickUpIcon", null)));

            Quests();
            PauseMenu();
            return player;
        }

        /// <summary>
        /// What every scene with play in it holds, the menu included.
        /// </summary>
        public static void Common()
        {
            // The fade screen is a black image at alpha 0, so the scene starts visible and Status
            // leaves the screen out.
            var fade = Create("UIFade", 0f, 0f);
            var screen = Picture(fade, "FadeScreen", null);
            screen.color = new Color(0f, 0f, 0f, 0f);
            Add<UIFade>(fade, ("fadeScreen", screen), ("fadeSpeed", 1f));
            Add<SaveController>(Create("SaveController", 0f, 0f));
            Add<ItemSnapshotManager>(Create("ItemSnapshotManager", 0f, 0f));

            // The library and the manager share one object with an AudioSource, while voice lines
            // get a second AudioSource on the child Voice.
            var sounds = Create("SoundEffectManager", 0f, 0f);
            Add<AudioSource>(sounds);
            Add<SoundEffectLibrary>(sounds, ("soundEffectGroups", Prefabs.SoundGroups()));
            Add<SoundEffectManager>(sounds, ("voiceAudioSource", Add<AudioSource>(Create("Voice", 0f, 0f, sounds))));
        }

        private static GameObject Player(float x, float y, DialogueController dialogue)
        {
            var player = Create("Player", x, y, tag: "Player");
            Add<Rigidbody2D>(player);
            // The player's solid 0.8 box blocks movement, while the 1.6 trigger on
            // InteractionRange below detects things in reach.
            Box(player, 0.8f, 0.8f, false);
            var animator = Add<Animator>(player);
            animator.AddEntry("isDead", "Death");
            SpriteRenderer art = Art(player, "witch");
            var input = Add<InputManager>(player);

            // The HUD is a child of the player, so the Layer call at the end puts it on the player
            // layer too.
            var hud = Create("HUD", 0f, 0f, player);
            // Health starts full at 10 of 10, and mana at 100 of 100.
            var health = Add<HealthManager>(Create("Health", 0f, 0f, hud), ("healthSlider", Bar(hud, "HealthSlider", 10f, 10f)));
            var mana = Add<ManaManager>(Create("Mana", 0f, 0f, hud), ("manaSlider", Bar(hud, "ManaSlider", 100f, 100f)));
            var score = Add<ScoreManager>(Create("Score", 0f, 0f, hud), ("coinText", Label(hud, "CoinText", "")));
            Add<StateOfPinMenu>(Create("PinState", 0f, 0f, hud), ("pinSprite", Picture(hud, "PinIcon", "pin")));

            // CharacterManager takes the managers and the sprite made above, so they must exist
            // before this call.
            var character = Add<CharacterManager>(player,
                ("healthManager", health), ("scoreManager", score), ("manaManager", mana), ("mySpriteRenderer", art));
            // GunPoint starts one unit to the player's right, in world coordinates.
            var gun = Create("GunPoint", x + 1f, y, player);
            Add<PlayerStateManager>(player,
                ("inputManager", input), ("characterManager", character), ("myAnimator", animator),
                ("dialogueController", dialogue), ("bullet", Prefabs.Bullet), ("gun", gun.transform),
                ("lightspell", Prefabs.LightSpell));

            var range = Create("InteractionRange", x, y, player);
            Box(range, 1.6f, 1.6f, true);
            var detector = Add<InteractionDetector>(range);
            // The binding is given the detector on the same object.
            Add<InteractBinding>(range, ("detector", detector));
            // Layer runs last so every child made above (HUD, GunPoint, InteractionRange) also
            // lands on PlayerLayer. Register makes that layer ignore PlayerShotLayer.
            Layer(player, Scenes.PlayerLayer);
            return player;
        }

        private static DialogueController Dialogue()
        {
            var controller = Create("DialogueController", 0f, 0f);
            GameObject panel = Create("DialoguePanel", 0f, 0f, controller, active: false);
            // "portaitImage" is spelled as the component's field; Set matches names exactly and
            // throws on a mismatch.
            return Add<DialogueController>(controller, ("dialoguePanel", panel),
                ("nameText", Label(panel, "DialogueName", "")), ("dialogueText", Label(panel, "DialogueText", "")),
                ("portaitImage", Picture(panel, "DialoguePortrait", null)));
        }

        private static void Quests()
        {
            var list = Create("QuestList", 0f, 0f);
            // The list's own transform is the container, so the quest entries made below are its
            // children.
            Add<QuestUIManager>(list, ("questsContainer", list.transform));
            Quest<PinQuest>(list, "PinQuest", "Find the lost pin");
            Quest<CityQuest>(list, "CityQuest", "Go to the city");
            Quest<CoinSideQuest>(list, "CoinQuest", "Collect 1000 coins");
            HomeQuest home = Quest<HomeQuest>(list, "HomeQuest", "Go home and sleep");
            // QuestActivator gets the HomeQuest component returned by Quest.
            Add<QuestActivator>(list, ("homeQuest", home));
        }

        private static T Quest<T>(GameObject list, string name, string title) where T : QuestBase
        {
            GameObject entry = Create(name, 0f, 0f, list);
            Add<TMPro.TextMeshProUGUI>(entry, ("text", title));
            // Each entry gets a title label and two icon objects, open and done, which are handed
            // to the quest component.
            GameObject open = Picture(entry, name + "Open", "quest-open").gameObject;
            GameObject done = Picture(entry, name + "Done", "quest-done").gameObject;
            return Add<T>(entry, ("notCompleteIcon", open), ("completeIcon", done));
        }

        private static void PauseMenu()
        {
            var menu = Create("PauseMenu", 0f, 0f);
            GameObject canvas = Create("MenuCanvas", 0f, 0f, menu);
            Add<MenuController>(menu, ("menuCanvas", canvas));
            Label(canvas, "PausedTitle", "Paused");
            var tabs = Create("Tabs", 0f, 0f, canvas);
            GameObject questsPage = Create("QuestsPage", 0f, 0f, canvas);
            Label(questsPage, "QuestsHelp", "Your quests are on the right of the screen.");
            GameObject settingsPage = Create("SettingsPage", 0f, 0f, canvas);
            // The music slider is tagged MusicSlider so "slider MusicSlider" can find it; the menu
            // scene has a slider with the same tag.
            Bar(settingsPage, "MusicSlider", 1f, 1f, "MusicSlider");
            // tabImages and pages pair by index: the first tab image goes with the quests page and
            // the second with the settings page.
            Add<TabController>(tabs,
                ("tabImages", new[] { Picture(tabs, "QuestsTab", "tab"), Picture(tabs, "SettingsTab", "tab") }),
                ("pages", new[] { questsPage, settingsPage }));
            Button(canvas, "SaveButton", "Save");
            Button(canvas, "MainMenuButton", "Main Menu");
            Button(canvas, "QuitButton", "Quit");
        }

        public static void Exit(float x, float y, float width, float height, string sceneToLoad, string transitionName)
        {
            var exit = Create("ExitTo" + sceneToLoad, x, y);
            Box(exit, width, height, true);
            // transitionName must match an Entrance in the destination scene. For example, the
            // Yard's exit to Bedroom carries FromYard, which is the name of Bedroom's Entrance.
            Add<AreaExit>(exit, ("sceneToLoad", sceneToLoad), ("sceneTransitionName", transitionName));
        }

        public static void Entrance(float x, float y, string transitionName)
        {
            Add<AreaEntrance>(Create("Entrance" + transitionName, x, y), ("transitionName", transitionName));
        }

        public static void Npc(string name, float x, float y, NPCDialogue dialogue)
        {
            var npc = Create(name, x, y);
            // The sprite name is the lower-cased NPC name, so "Cat" uses "cat".
            Art(npc, name.ToLowerInvariant());
            Box(npc, 1f, 1f, false);
            Add<NPC>(npc, ("dialogueData", dialogue));
        }

        public static void Sign(string name, float x, float y, TextDialogue writing)
        {
            var sign = Create(name, x, y);
            Art(sign, "sign");
            Box(sign, 1f, 1f, false);
            // UnityEngine.UI is not imported in this file, so this Text is not that namespace's
            // class; it takes the sign's writing as dialogueData.
            Add<Text>(sign, ("dialogueData", writing));
        }
    }
}
