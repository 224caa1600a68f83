// Stand-in for Unity's Input System package: UnityEngine.InputSystem.InputAction, bound to controls of
// the keyboard and mouse that the start feeds through UnityEngine.Input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private static readonly List<InputAction> enabledActions = new List<InputAction>();

        private readonly List<string> bindings = new List<string>();
        private readonly List<Dictionary<string, string>> composites = new List<Dictionary<string, string>>();

        /// <summary>
        /// The name and type are ignored, so every action works as a button. Performed fires only
        /// on the frame a bound key goes down, whereas the Input System also performs a Value
        /// action such as Move whenever its value changes.
        /// </summary>
        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            if (binding != null)
            {
                bindings.Add(binding);
            }
        }

        public event Action<CallbackContext> performed;

        public bool enabled { get; private set; }

        public InputActionPhase phase => !enabled ? InputActionPhase.Disabled : IsPressed ? InputActionPhase.Performed : InputActionPhase.Waiting;

        /// <summary>
        /// True only on the frame the press began.
        /// </summary>
        public bool triggered => enabled && Controls.Any(Input.WentDown);

        private IEnumerable<string> Controls => bindings.Concat(composites.SelectMany(c => c.Values));

        private bool IsPressed => Controls.Any(Input.IsHeld);

        public void Enable()
        {
            if (!enabled)
            {
                enabled = true;
                enabledActions.Add(this);
            }
        }

        public void Disable()
        {
            enabled = false;
            enabledActions.Remove(this);
        }

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            var parts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            composites.Add(parts);
            return new CompositeSyntax(parts);
        }

        /// <summary>
        /// A 2D vector from the composites' up, down, left and right parts, or 1 or 0 for a button.
        /// A disabled action reads zero.
        /// </summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            if (typeof(TValue) == typeof(Vector2))
            {
                float x = 0f;
                float y = 0f;
                if (enabled)
                {
                    foreach (Dictionary<string, string> parts in composites)
                    {
                        x += Part(parts, "right") - Part(parts, "left");
                        y += Part(parts, "up") - Part(parts, "down");
                    }
                }
                // Diagonals are not normalized: W and D held together give (1, 1), whereas the
                // Input System's 2DVector composite gives a unit vector by default.
                return (TValue)(object)new Vector2(Mathf.Clamp(x, -1f, 1f), Mathf.Clamp(y, -1f, 1f));
            }
            return (TValue)Convert.ChangeType(enabled && IsPressed ? 1f : 0f, typeof(TValue));
        }

        internal static void RaisePresses()
        {
            foreach (InputAction action in enabledActions.ToList())
            {
                if (action.triggered)
                {
                    try
                    {
                        action.performed?.Invoke(new CallbackContext(true));
                    }
                    catch (Exception exception)
                    {
                        Engine.LogException(exception);
                    }
                }
            }
        }

        internal static void DisableAll()
        {
            foreach (InputAction action in enabledActions.ToList())
            {
                action.Disable();
            }
        }

        private static float Part(Dictionary<string, string> parts, string part)
        {
            return parts.TryGetValue(part, out string control) && Input.IsHeld(control) ? 1f : 0f;
        }

        public struct CallbackContext
        {
            internal CallbackContext(bool performed)
            {
                this.performed = performed;
            }

            public bool performed { get; }
        }

        public struct CompositeSyntax
        {
            private readonly Dictionary<string, string> parts;

            internal CompositeSyntax(Dictionary<string, string> parts)
            {
                this.parts = parts;
            }

            public CompositeSyntax With(string name, string binding)
            {
                parts[name] = binding;
                return this;
            }
        }
    }
}
