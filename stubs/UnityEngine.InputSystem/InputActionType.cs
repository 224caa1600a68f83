// Stand-in for the Unity Input System: UnityEngine.InputSystem.InputActionType.
namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button
    }
}
