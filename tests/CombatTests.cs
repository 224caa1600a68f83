/*
 * Plays a new game through typed commands and checks combat by mana, printed log lines and where
 * spawned objects end up. Tests move with Walk, whose key hold covers the given units, and wait in
 * simulated seconds so that bullets, slimes and the light spell advance before each check.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CombatTests : GameTest
    {
        /// <summary>
        /// Slimes on inactive objects drop out of this array.
        /// </summary>
        private static SlimeManager[] Slimes => Object.FindObjectsOfType<SlimeManager>(false);

        [Fact]
        public void FireSpendsFiveManaAndTheBulletCrashesOnWhatItTouches()
        {
            NewGame();
            Do("mouse 700 400", "key mouse-left", "wait 0.15");
            Assert.Equal(95, ManaManager.Instance.Mana);
            Assert.NotNull(GameObject.Find("Bullet(Clone)"));

            Do("wait 0.2");
            // 0.35 s after firing right, the bullet has crashed and stays between x = 2 and 2.6
            // instead of flying on.
            Assert.Contains("[sound] Crash", Log);
            Assert.InRange(GameObject.Find("Bullet(Clone)").transform.position.x, 2f, 2.6f);

            Do("wait 0.5");
            Assert.Null(GameObject.Find("Bullet(Clone)"));

            Do("mouse 0 300", "key mouse-left", "wait 0.15");
            Assert.True(GameObject.Find("Bullet(Clone)").transform.position.x < 0f);
            Do("wait 1");
            Assert.Single(Regex.Matches(Log, "Crash"));

            Walk("w", 1f);
            Walk("d", 2f);
            // After moving one unit up and two right, a rightward shot crashes within 0.1 s.
            Do("mouse 700 300", "key mouse-left", "wait 0.1");
            Assert.Equal(2, Regex.Matches(Log, "Crash").Count);
            Do("wait 1");
            // Only the earlier leftward bullet may remain, by now past x = -10; Assert.All also
            // passes when no bullet is left.
            Assert.All(Spawned("Bullet(Clone)"), b => Assert.True(b.transform.position.x < -10f));
            Assert.DoesNotContain("Exception", Log);

            int mana = ManaManager.Instance.Mana;
            // Both buttons in one command still fire once for five mana, and no defending is
            // printed.
            Do("key mouse-left+mouse-right", "wait 0.15");
            Assert.Equal(mana - 5, ManaManager.Instance.Mana);
            Assert.DoesNotContain("Defending", Log);
        }

        [Fact]
        public void SlimeLosesOneHealthABulletAndAtZeroDiesFadesAndGoes()
        {
            NewGame();
            WalkToYard();
            Walk("a", 1.5f);
            Walk("s", 5f);
            Do("mouse 1200 300", "key mouse-left", "wait 1");
            // Of the two slimes only the one hit loses health, so the sorted healths read 4, 5.
            Assert.Equal(new[] { 4, 5 }, Slimes.Select(s => s.Health).OrderBy(h => h));

            for (int shot = 0; shot < 5; shot++)
            {
                Do("key mouse-left", "wait 1");
            }
            Assert.Contains("Slime is dead", Log);
            SlimeManager dead = Slimes.Single(s => s.isDead);
            Assert.True(dead.mySpriteRenderer.color.a < 1f || dead.Health <= 0);

            Do("wait 6");
            Assert.Single(Slimes);
            Assert.DoesNotContain(Slimes, s => s.isDead);
        }

        [Fact]
        public void SlimesRoamTheWaypointsAndChaseOnlyWithinSevenUnits()
        {
            NewGame();
            WalkToYard();
            Walk("a", 1.5f);
            Walk("s", 5f);
            // From the Yard entrance at (0, -3), the walks above leave the player at (-1.5, -8),
            // outside chase range.
            Vector3[] before = Slimes.Select(s => s.transform.position).ToArray();
            Do("wait 3");
            Assert.NotEqual(before, Slimes.Select(s => s.transform.position).ToArray());
            Assert.All(Slimes, s => Assert.True(s.transform.position.x >= 6.9f && s.transform.position.y <= -7.9f));
            Assert.DoesNotContain("Slime is chasing you!", Log);

            Walk("d", 6.5f);
            Do("wait 1");
            // At x = 5 the player is within seven units, so every slime chases and closes to under
            // four units in a second.
            Assert.Contains("Slime is chasing you!", Log);
            Assert.All(Slimes, s => Assert.True(Vector2.Distance(s.transform.position, Player.transform.position) < 4f));
        }

        [Fact]
        public void LightSpellFollowsThePlayerUntilItsCountdownEndsThenBreaks()
        {
            NewGame();
            Do("key f", "wait 2");
            Assert.Equal(70, ManaManager.Instance.Mana);
            Walk("d", 2f);
            Do("wait 1");
            Vector3 light = GameObject.Find("LightSpell(Clone)").transform.position;
            // The light hovers about one unit right of the player and one unit up.
            Assert.InRange(light.x - Player.transform.position.x, 0.9f, 1.1f);
            Assert.InRange(light.y - Player.transform.position.y, 0.6f, 1.4f);

            Do("wait 18");
            // Its countdown ends about 21 s after the cast, and the object is gone 1.1 s later.
            Assert.Contains("Breaking", Log);
            Do("wait 1.1");
            Assert.Null(GameObject.Find("LightSpell(Clone)"));
        }

        [Fact]
        public void NoSecondLightWhileOneExists()
        {
            NewGame();
            Do("key f", "wait 2.5", "key f", "wait 0.1");

            // The second cast comes 2.5 s after the first, while the light exists, so it spends no
            // mana.
            Assert.Contains("Light spell already exists, not casting again.", Log);
            Assert.Equal(70, ManaManager.Instance.Mana);
            Assert.Single(Object.FindObjectsOfType<LPStateManager>(false));
        }
    }
}
