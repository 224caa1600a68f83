/*
 * Checks the Yard's ambient effects and the scene fade in a new game, by sampling positions and
 * sprite or image alpha after set waits.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EffectTests : GameTest
    {
        [Fact]
        public void FireflyRoamsItsWaypointsBobbing()
        {
            NewGame();
            WalkToYard();
            Transform firefly = GameObject.Find("Firefly").transform;
            float lowest = float.MaxValue;
            float highest = float.MinValue;
            for (int i = 0; i < 40; i++)
            {
                Do("wait 0.25");
                // Forty samples a quarter second apart cover ten seconds; x never leaves -7.1 to
                // -4.9, while y must pass both below 3 and above 4.
                Assert.InRange(firefly.position.x, -7.1f, -4.9f);
                lowest = System.Math.Min(lowest, firefly.position.y);
                highest = System.Math.Max(highest, firefly.position.y);
            }
            Assert.True(lowest < 3f, "bobs below its path");
            Assert.True(highest > 4f, "reaches the higher waypoints");
        }

        [Fact]
        public void TreeFadesWhileThePlayerIsBehindItAndTheFeatherFloats()
        {
            NewGame();
            WalkToYard();
            SpriteRenderer tree = GameObject.Find("Tree").GetComponent<SpriteRenderer>();
            Transform feather = GameObject.Find("Feather").transform;
            Walk("w", 4.5f);
            Do("wait 4.1");
            // Four and a half units up from (0, -3) puts the player at y = 1.5, behind the tree,
            // which fades to alpha 0.07 within 4.1 s.
            Assert.Equal(0.07f, tree.color.a, 2);
            float featherY = feather.position.y;

            Walk("s", 3f);
            Do("wait 4.1");
            Assert.Equal(1f, tree.color.a, 2);
            // Back at y = -1.5 the tree is opaque again, and the feather stays within 0.21 of y =
            // 1.5 while still moving.
            Assert.InRange(feather.position.y, 1.29f, 1.71f);
            Assert.NotEqual(featherY, feather.position.y);
        }

        [Fact]
        public void ScreenFadesInWhenASceneLoads()
        {
            NewGame();
            Do("key s 1.2", "wait 1.1");
            Assert.Equal("Yard", Scene);
            UnityEngine.UI.Image fade = GameObject.Find("FadeScreen").GetComponent<UnityEngine.UI.Image>();
            // 1.1 s after leaving the Bedroom, the Yard is loaded and the fade is still mostly
            // opaque.
            Assert.True(fade.color.a > 0.5f);

            Do("wait 1.5");
            Assert.Equal(0f, fade.color.a);
        }
    }
}
