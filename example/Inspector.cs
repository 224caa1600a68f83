/*
 * Builds scene content in code the way the editor would. Create makes a positioned GameObject that
 * can be parented, tagged and left inactive. Add attaches a component and fills its named members
 * through Set. The remaining helpers are shortcuts over these two for sprites, colliders, UI text,
 * images, sliders, buttons and dialogue assets. Set walks the type hierarchy by reflection, so
 * private fields declared on base classes can be filled by name. Sprites and audio clips are made
 * from name strings.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    /// <summary>
    /// What the Unity editor does for a scene: makes objects, adds components and sets their
    /// serialized fields by name, as the Inspector would. Art and sound are blank placeholders.
    /// </summary>
    public static class Inspector
    {
        public static GameObject Create(string name, float x, float y, GameObject parent = null, string tag = null, bool active = true)
        {
            var gameObject = new GameObject(name);
            if (parent != null)
            {
                // Parenting comes before the position, and transform.position is world space. The
                // object therefore ends at the given x, y whatever the parent's position.
                gameObject.transform.SetParent(parent.transform);
            }
            gameObject.transform.position = new Vector3(x, y, 0f);
            if (tag != null)
            {
                gameObject.tag = tag;
            }
            // Activity is set last, after the object is parented, placed and tagged.
            gameObject.SetActive(active);
            return gameObject;
        }

        public static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component
        {
            T component = gameObject.AddComponent<T>();
            // Pairs are applied in the order given, so a later pair with the same name overwrites
            // an earlier one.
            foreach ((string field, object value) in fields)
            {
                Set(component, field, value);
            }
            return component;
        }

        /// <summary>
        /// Sets a field (private ones too) or a property by name.
        /// </summary>
        public static void Set(object target, string name, object value)
        {
            // DeclaredOnly together with the BaseType loop is needed because GetField with
            // NonPublic does not return private fields declared on base classes. Checking each
            // type in turn finds them.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                // At each level a field wins over a property of the same name, and a more derived
                // declaration wins over base ones.
                FieldInfo field = type.GetField(name, flags);
                if (field != null)
                {
                    // SetValue throws ArgumentException when the value does not fit the field, for
                    // example a double passed for a float field.
                    field.SetValue(target, value);
                    return;
                }
                PropertyInfo property = type.GetProperty(name, flags);
                // A read-only property is passed over and the search goes on to the base type.
                if (property != null && property.CanWrite)
                {
                    property.SetValue(target, value);
                    return;
                }
            }
            // Reached when no type in the chain declares a matching field or writable property;
            // the message names the runtime type.
            throw new ArgumentException($"{target.GetType().Name} has no field {name}");
        }

        /// <summary>
        /// Puts an object and its children on a layer, as the Inspector does when told to change
        /// the children too.
        /// </summary>
        public static void Layer(GameObject gameObject, int layer)
        {
            // Recurses depth first over every child, so the whole subtree ends up on the layer.
            gameObject.layer = layer;
            foreach (Transform child in gameObject.transform)
            {
                Layer(child.gameObject, layer);
            }
        }

        public static SpriteRenderer Art(GameObject gameObject, string sprite)
        {
            return Add<SpriteRenderer>(gameObject, ("sprite", new Sprite(sprite)));
        }

        public static BoxCollider2D Box(GameObject gameObject, float width, float height, bool trigger)
        {
            // A trigger box only reports overlaps, while a non-trigger box is solid.
            return Add<BoxCollider2D>(gameObject, ("size", new Vector2(width, height)), ("isTrigger", trigger));
        }

        public static TextMeshProUGUI Label(GameObject parent, string name, string text, bool active = true)
        {
            // Create takes world coordinates, so labels, pictures and bars sit at (0, 0) in the
            // world, not relative to the parent.
            return Add<TextMeshProUGUI>(Create(name, 0f, 0f, parent, active: active), ("text", text));
        }

        public static Image Picture(GameObject parent, string name, string sprite, bool active = true)
        {
            // A null sprite name gives an Image with no sprite, which Status prints as plain, or
            // leaves out at alpha 0.
            return Add<Image>(Create(name, 0f, 0f, parent, active: active), ("sprite", sprite == null ? null : new Sprite(sprite)));
        }

        public static Slider Bar(GameObject parent, string name, float max, float value, string tag = null)
        {
            // maxValue goes in through Add, and value is assigned only afterwards, against the
            // maximum already set.
            var slider = Add<Slider>(Create(name, 0f, 0f, parent, tag), ("maxValue", max));
            slider.value = value;
            return slider;
        }

        /// <summary>
        /// A UI button: its label shows in status; the start's "button" command does its onClick.
        /// </summary>
        public static GameObject Button(GameObject parent, string name, string label)
        {
            // The button holds only its label text. The "button" command calls a component method
            // by type and name, not through this object.
            GameObject button = Create(name, 0f, 0f, parent);
            Add<TextMeshProUGUI>(button, ("text", label));
            return button;
        }

        public static NPCDialogue Talk(string npcName, float pitch, params string[] lines)
        {
            NPCDialogue dialogue = ScriptableObject.CreateInstance<NPCDialogue>();
            dialogue.name = npcName;
            dialogue.npcName = npcName;
            dialogue.npcPortrait = new Sprite(npcName + "-portrait");
            dialogue.dialogueLines = lines;
            // One false per line keeps the array the same length as dialogueLines, with no line
            // advancing by itself.
            dialogue.autoProgressLines = new bool[lines.Length];
            // Every voice uses a clip named "voice", so only the pitch tells speakers apart.
            dialogue.voiceSound = new AudioClip("voice");
            dialogue.voicePitch = pitch;
            return dialogue;
        }

        public static TextDialogue Writing(bool randomize, params string[] lines)
        {
            TextDialogue dialogue = ScriptableObject.CreateInstance<TextDialogue>();
            dialogue.randomize = randomize;
            dialogue.dialogueLines = lines;
            dialogue.autoProgressLines = new bool[lines.Length];
            dialogue.voiceSound = new AudioClip("voice");
            return dialogue;
        }
    }
}
