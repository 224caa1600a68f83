// Stand-in for the Unity Input System: UnityEngine.InputSystem.InputActionPhase.
namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Performed
    }
}
