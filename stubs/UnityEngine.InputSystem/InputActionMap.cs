// Stand-in for Unity's Input System package: UnityEngine.InputSystem.InputActionMap, a named set of
// actions.
namespace UnityEngine.InputSystem
{
    public sealed class InputActionMap
    {
        public InputActionMap(string name = null)
        {
        }

        public InputAction AddAction(string name, InputActionType type = InputActionType.Value, string binding = null)
        {
            return new InputAction(name, type, binding);
        }
    }
}
