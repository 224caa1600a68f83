using UnityEngine;
using UnityEngine.InputSystem;

namespace GameStart
{
    /// <summary>
    /// Stands in for the scene's PlayerInput component, set to invoke Unity events: while enabled,
    /// a press of the Interact action calls InteractionDetector.OnInteract.
    /// </summary>
    public class InteractBinding : MonoBehaviour
    {
        [SerializeField] private InteractionDetector detector;

        private InputAction interact;

        private void OnEnable()
        {
            interact = new InputControl().Player.Interact;
            interact.performed += detector.OnInteract;
            interact.Enable();
        }

        private void OnDisable()
        {
            interact.Disable();
        }
    }
}
