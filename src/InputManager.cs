/*
 * Takes six actions from a new InputControl instance and enables them only while this component is
 * enabled. It exposes per-frame queries: a movement direction, held states for run and defend, and
 * single-frame presses for attack, light and menu.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class InputManager : MonoBehaviour
{
    private InputAction walkAction;
    private InputAction runAction;
    private InputAction attackAction;
    private InputAction defendAction;
    private InputAction lightAction;
    private InputAction menuAction;


    private void Awake()
    {
        // Unity runs Awake before OnEnable, so the action fields are set before OnEnable enables
        // them.
        InputControl inputControl = new InputControl();

        walkAction = inputControl.Player.Move;
        runAction = inputControl.Player.Run;
        attackAction = inputControl.Player.Fire;
        defendAction = inputControl.Player.Defend;
        lightAction = inputControl.Player.Light;
        menuAction = inputControl.Buttons.Menu;

      
    }

    private void OnEnable()
    {
        walkAction.Enable();
        runAction.Enable();
        attackAction.Enable();
        defendAction.Enable();
        lightAction.Enable();
        menuAction.Enable();
    }

    private void OnDisable()
    {
        walkAction.Disable();
        runAction.Disable();
        attackAction.Disable();
        defendAction.Disable();
        lightAction.Disable();
        menuAction.Disable();


    }

    public Vector2 GetMoveInput()
    {
        // Normalizing drops analog strength: a stick at (0.3, 0) returns (1, 0), while a zero
        // input stays zero.
        Vector2 move = walkAction.ReadValue<Vector2>().normalized;

        return move;
    }

    public bool GetRunInput()
    {
        // Reports the action's current phase instead of a single-frame press.
        return runAction.phase == InputActionPhase.Performed;
    }

    public bool GetAttackInput()
    {
        // triggered is true only in the frame the action performed.
        return attackAction.triggered;
    }

    /// <summary>
    /// With the 0.1 threshold, 0.05 reads as false and 0.5 as true.
    /// </summary>
    public bool GetDefenceInput()
    {
        return defendAction.ReadValue<float>() > 0.1f; // Since hold, returns float; threshold ensures detection
    }

    public bool GetLightInput()
    {
        return lightAction.triggered;
    }

    public bool GetMenuInput()
    {
        return menuAction.triggered;
    }
}
