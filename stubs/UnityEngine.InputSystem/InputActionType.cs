// Stand-in for Unity's Input System package: UnityEngine.InputSystem.InputActionType.
namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button
    }
}
