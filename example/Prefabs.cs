/*
 * Holds one prefab of each kind, built on demand. On the first read, each property builds its
 * prefab through Engine.CreatePrefab and the Inspector helpers, stores it in a static field, and
 * returns that stored object afterwards. The scene builder hands these to SceneSpawner and
 * PlayerStateManager, so every scene shares the same prefab objects. SoundGroups instead builds a
 * new array on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameStart.Inspector;

namespace GameStart
{
    /// <summary>
    /// The prefabs that SceneSpawner and the player instantiate, made once as assets.
    /// </summary>
    public static class Prefabs
    {
        private static GameObject food;
        private static GameObject gold;
        private static GameObject slime;
        private static GameObject bullet;
        private static GameObject lightSpell;

        /// <summary>
        /// The ?? with assignment builds only when the field is null. Because the fields are
        /// static, the object built once is kept across scene loads.
        /// </summary>
        public static GameObject Food => food ?? (food = MakeFood());

        public static GameObject Gold => gold ?? (gold = MakeGold());

        public static GameObject Slime => slime ?? (slime = MakeSlime());

        public static GameObject Bullet => bullet ?? (bullet = MakeBullet());

        public static GameObject LightSpell => lightSpell ?? (lightSpell = MakeLightSpell());

        private static GameObject MakeFood()
        {
            GameObject prefab = Engine.CreatePrefab("Food");
            Art(prefab, "apple");
            Box(prefab, 0.5f, 0.5f, false);
            Add<ItemID>(prefab);
            // HealItemsManager also gets a one-line dialogue made through Talk, with the apple as
            // speaker.
            Add<HealItemsManager>(prefab, ("Name", "Apple"), ("HealAmount", 1),
                ("dialogueData", Talk("Apple", 1.2f, "I'm not hungry right now.")));
            return prefab;
        }

        private static GameObject MakeGold()
        {
            GameObject prefab = Engine.CreatePrefab("Coin");
            Art(prefab, "coin");
            Box(prefab, 0.5f, 0.5f, false);
            Add<ItemID>(prefab);
            Add<ScoreItemsManager>(prefab, ("Name", "Coin"), ("ScoreAmount", 100));
            return prefab;
        }

        private static GameObject MakeSlime()
        {
            GameObject prefab = Engine.CreatePrefab("Slime");
            prefab.tag = "Enemy";
            var body = Add<Rigidbody2D>(prefab);
            // Unlike the player's solid box, the slime's box is a trigger, so it overlaps rather
            // than blocks.
            Box(prefab, 0.8f, 0.8f, true);
            SpriteRenderer art = Art(prefab, "slime");
            var animator = Add<Animator>(prefab);
            Add<ItemID>(prefab);
            // The health bar hangs on a child object and starts at 5 of 5.
            var health = Bar(Create("SlimeHealth", 0f, 0f, prefab), "HealthBar", 5f, 5f);
            var manager = Add<SlimeManager>(prefab, ("healthSlider", health), ("mySpriteRenderer", art));
            // rb is the Rigidbody2D added first, and slimeManager is the component made just
            // above.
            Add<SlimeStateManager>(prefab, ("myAnimator", animator), ("slimeManager", manager), ("rb", body));
            return prefab;
        }

        private static GameObject MakeBullet()
        {
            GameObject prefab = Engine.CreatePrefab("Bullet");
            prefab.tag = "Bullet";
            // Bullets sit on PlayerShotLayer, which Scenes.Register sets to ignore collisions with
            // PlayerLayer, so shots pass through the player and her children.
            prefab.layer = Scenes.PlayerShotLayer;
            Add<Rigidbody2D>(prefab);
            Box(prefab, 0.3f, 0.3f, true);
            Art(prefab, "bullet");
            var animator = Add<Animator>(prefab);
            var crash = Add<ParticleSystem>(prefab, ("duration", 0.5f));
            Add<Bullet>(prefab, ("bulletSpeed", 20f), ("crashEffect", crash), ("myAnimator", animator));
            return prefab;
        }

        private static GameObject MakeLightSpell()
        {
            GameObject prefab = Engine.CreatePrefab("LightSpell");
            Art(prefab, "light");
            var animator = Add<Animator>(prefab);
            // The countdown component is made first so LPStateManager can be given it.
            var timer = Add<CountdownTimer>(prefab, ("countdownTime", 20f));
            Add<LPStateManager>(prefab, ("countdownTimer", timer), ("myAnimator", animator));
            Add<DestroyController>(prefab);
            return prefab;
        }

        public static SoundEffectGroup[] SoundGroups()
        {
            var groups = new List<SoundEffectGroup>();
            // One group per name, each with a single clip named after it.
            foreach (string name in new[] { "Attack", "Crash", "Hurt", "Death", "Spell", "Chest", "Save", "StoneP" })
            {
                groups.Add(new SoundEffectGroup { name = name, audioClips = new List<AudioClip> { new AudioClip(name) } });
            }
            return groups.ToArray();
        }
    }
}
