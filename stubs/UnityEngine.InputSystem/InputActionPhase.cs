// Stand-in for Unity's Input System package: UnityEngine.InputSystem.InputActionPhase.
namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Performed
    }
}
