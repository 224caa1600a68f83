/*
 * Turns each typed line into input, UI or time steps for the running game. Start must run first:
 * it registers the scenes and loads the menu. After that, Run splits every line on spaces and
 * switches on its first word. Key names go through Control to become Input System control paths,
 * and button targets are found by Click through reflection on active components. Numbers are
 * parsed by Number with the invariant culture. Commands that change the UI step the engine one
 * frame, so Status then prints the updated scene, player and visible UI.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameStart
{
    /// <summary>
    /// The typed commands: key, mouse, button, slider, wait, status and quit (README.md).
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Registers the scenes and loads "Game Menu", as the player does at launch, up to its first
        /// frame.
        /// </summary>
        public static void Start()
        {
            Scenes.Register();
            SceneManager.LoadScene("Game Menu");
            // Advancing by two frame lengths lets the loaded scene build and run before any
            // command is read.
            Engine.Run(2 * Engine.FrameTime);
        }

        public static void Run(string line)
        {
            // RemoveEmptyEntries drops the empty words that leading or repeated spaces would make,
            // so "  key  d" gives ["key", "d"] and words[0] is the first real word.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines, and lines whose first word starts with #, do nothing.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            switch (words[0])
            {
                case "key":
                    // A chord such as "shift+d" becomes <Keyboard>/leftShift and <Keyboard>/d. The
                    // key word is required: "key" alone throws IndexOutOfRangeException.
                    string[] controls = words[1].Split('+').Select(Control).ToArray();
                    foreach (string control in controls)
                    {
                        // Every control is pressed before time advances and released only after
                        // it, so the game sees them held together for the whole span.
                        Input.Press(control);
                    }
                    // The optional third word is the hold time, so "key d 0.5" holds d for 0.5;
                    // without it the keys are held for one frame time.
                    Engine.Run(words.Length > 2 ? Number(words[2]) : Engine.FrameTime);
                    foreach (string control in controls)
                    {
                        Input.Release(control);
                    }
                    break;
                case "mouse":
                    // Only moves the pointer; no time passes, so the game sees the new position at
                    // the next command that steps the engine.
                    Input.SetMousePosition(Number(words[1]), Number(words[2]));
                    break;
                case "button":
                    // "button Type.Method" calls Method on the first active component of that
                    // Type; an optional third word becomes its argument.
                    Click(words[1], words.Length > 2 ? words[2] : null);
                    // One frame runs after the click so its effects are processed before the next
                    // command or status.
                    Engine.Frame();
                    break;
                case "slider":
                    // Passing true includes inactive sliders. Ordering by !activeInHierarchy puts
                    // active ones first, because false sorts before true, so an active slider with
                    // the tag wins and an inactive one is still found.
                    Slider slider = UnityEngine.Object.FindObjectsOfType<Slider>(true).OrderBy(s => !s.gameObject.activeInHierarchy)
                        .FirstOrDefault(s => s.CompareTag(words[1]));
                    if (slider == null)
                    {
                        Console.WriteLine($"No slider tagged {words[1]}.");
                        break;
                    }
                    // A word that is not a number throws FormatException from float.Parse.
                    slider.value = Number(words[2]);
                    Engine.Frame();
                    break;
                case "wait":
                    // "wait 3" advances the game by 3 with no input held.
                    Engine.Run(Number(words[1]));
                    break;
                case "status":
                    Status();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    // An unknown first word is reported and otherwise ignored, so the session
                    // keeps reading.
                    Console.WriteLine($"Unknown command: {words[0]}");
                    break;
            }
        }

        /// <summary>
        /// Names a key the way the Input System names its control: d, e, f, escape, shift,
        /// up/down/left/right (arrows), mouse-left, mouse-right.
        /// </summary>
        private static string Control(string key)
        {
            // Only the listed names are translated; any other key is appended unchanged. For
            // example "space" becomes <Keyboard>/space and "up" becomes <Keyboard>/upArrow.
            switch (key)
            {
                case "mouse-left":
                    return "<Mouse>/leftButton";
                case "mouse-right":
                    return "<Mouse>/rightButton";
                case "shift":
                    return "<Keyboard>/leftShift";
                case "up":
                case "down":
                case "left":
                case "right":
                    return $"<Keyboard>/{key}Arrow";
                default:
                    return "<Keyboard>/" + key;
            }
        }

        /// <summary>
        /// What a UI button's onClick does: calls the method on the active component of that type.
        /// </summary>
        private static void Click(string target, string argument)
        {
            // The target is "Type.Method", and only the first two dot-separated parts are used.
            // With no dot the method name is empty, GetMethod finds nothing and the "No active
            // button" line prints.
            string[] parts = target.Split('.');
            // The first component in Engine.Objects order whose short type name matches wins. A
            // Behaviour must also be enabled, while a non-Behaviour such as a Transform counts
            // whenever its object is active.
            Component component = Engine.Objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Component>())
                .FirstOrDefault(c => c.GetType().Name == parts[0] && (!(c is Behaviour b) || b.enabled));
            // Only public instance methods are found. If the type has overloads of that name,
            // GetMethod throws AmbiguousMatchException.
            MethodInfo method = component?.GetType().GetMethod(parts.Length > 1 ? parts[1] : "", BindingFlags.Instance | BindingFlags.Public);
            if (method == null)
            {
                Console.WriteLine($"No active button calls {target}.");
                return;
            }
            // Every parameter gets the same argument, converted with the invariant culture so
            // "0.5" is one half. With no third word the argument is null, which converts to null
            // for reference types and throws InvalidCastException for value types.
            object[] arguments = method.GetParameters()
                .Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try
            {
                method.Invoke(component, arguments);
            }
            catch (TargetInvocationException exception)
            {
                // Reflection wraps an exception thrown by the called method; the inner one is
                // logged and the session continues.
                Engine.LogException(exception.InnerException);
            }
        }

        /// <summary>
        /// What the screen would show.
        /// </summary>
        public static void Status()
        {
            // A timeScale of exactly 0 is reported as paused next to the scene name.
            Console.WriteLine($"scene: {SceneManager.GetActiveScene().name}" + (Time.timeScale == 0f ? " (paused)" : ""));
            // The player is found by tag. In scenes without one, such as the menu and cutscenes,
            // only the scene line precedes the UI lines.
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                // The ?. leaves the state name blank when the player has no Animator.
                Console.WriteLine($"player: {Position(player)} {player.GetComponent<Animator>()?.stateName}");
            }
            // Objects print in Engine.Objects order, and one object can print several lines, one
            // per matching component.
            foreach (GameObject gameObject in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                foreach (Component component in gameObject.GetComponents<Component>())
                {
                    switch (component)
                    {
                        // Disabled or empty text is skipped, so blank labels such as the sign and
                        // dialogue text stay out of the output until they are filled.
                        case TMP_Text text when text.enabled && text.text != "":
                            Console.WriteLine($"text {gameObject.name}: {text.text}");
                            break;
                        case Slider slider:
                            // Every slider prints its value, and invariant formatting keeps a
                            // decimal point.
                            Console.WriteLine($"slider {gameObject.name}: {slider.value.ToString(CultureInfo.InvariantCulture)}");
                            break;
                        // An enabled image counts only if it has a sprite or some alpha, so the
                        // fade screen at alpha 0 with no sprite is left out. Partial alpha prints
                        // to two places, for example " alpha 0.50".
                        case Image image when image.enabled && (image.sprite != null || image.color.a > 0f):
                            Console.WriteLine($"image {gameObject.name}: {(image.sprite != null ? image.sprite.name : "plain")}"
                                + (image.color.a < 1f ? $" alpha {image.color.a:0.00}" : ""));
                            break;
                        // The player already has her own line above, so her sprite is skipped
                        // here.
                        case SpriteRenderer art when art.enabled && gameObject != player:
                            Console.WriteLine($"object {gameObject.name}: {Position(gameObject)} {(art.sprite != null ? art.sprite.name : "")}"
                                + (art.color.a < 1f ? $" alpha {art.color.a:0.00}" : ""));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prints only x and y to two decimals with a point, for example (1.50, -3.00); z is
        /// dropped.
        /// </summary>
        private static string Position(GameObject gameObject)
        {
            Vector3 position = gameObject.transform.position;
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", position.x, position.y);
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same on any locale, while "0,5" fails.
        /// </summary>
        private static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
