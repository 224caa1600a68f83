/*
 * Builds the game's keyboard-and-mouse input actions in two maps and exposes them through small
 * wrapper structs. The constructor creates every action up front and keeps each one in a readonly
 * field. The Player and Buttons properties hand out wrappers whose properties only read those
 * fields back, so every caller reaches the same InputAction objects. Move is a Value action fed by
 * two 2DVector composites, WASD and the arrow keys, and the other actions are buttons with one
 * control each. Nothing here enables an action, so callers must call Enable before reading values
 * or relying on performed.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, in the shape of the class Unity generates from them: map Player (Move,
/// Run, Fire, Defend, Light, Interact) and map Buttons (Menu).
/// </summary>
public class InputControl
{
    private readonly InputActionMap playerMap;
    private readonly InputAction playerMove;
    private readonly InputAction playerRun;
    private readonly InputAction playerFire;
    private readonly InputAction playerDefend;
    private readonly InputAction playerLight;
    private readonly InputAction playerInteract;
    private readonly InputActionMap buttonsMap;
    private readonly InputAction buttonsMenu;

    public InputControl()
    {
        playerMap = new InputActionMap("Player");
        playerMove = playerMap.AddAction("Move", InputActionType.Value);
        playerMove.AddCompositeBinding("2DVector")
            .With("Up", "<Keyboard>/w")
            .With("Down", "<Keyboard>/s")
            .With("Left", "<Keyboard>/a")
            .With("Right", "<Keyboard>/d");
        // A second composite on the same action, so the arrow keys drive Move just as WASD does.
        playerMove.AddCompositeBinding("2DVector")
            .With("Up", "<Keyboard>/upArrow")
            .With("Down", "<Keyboard>/downArrow")
            .With("Left", "<Keyboard>/leftArrow")
            .With("Right", "<Keyboard>/rightArrow");
        playerRun = playerMap.AddAction("Run", InputActionType.Button, "<Keyboard>/leftShift");
        playerFire = playerMap.AddAction("Fire", InputActionType.Button, "<Mouse>/leftButton");
        playerDefend = playerMap.AddAction("Defend", InputActionType.Button, "<Mouse>/rightButton");
        playerLight = playerMap.AddAction("Light", InputActionType.Button, "<Keyboard>/f");
        playerInteract = playerMap.AddAction("Interact", InputActionType.Button, "<Keyboard>/e");

        buttonsMap = new InputActionMap("Buttons");
        buttonsMenu = buttonsMap.AddAction("Menu", InputActionType.Button, "<Keyboard>/escape");
    }

    /// <summary>
    /// Each read builds a fresh struct, which is cheap because it holds only a reference back to
    /// this object.
    /// </summary>
    public PlayerActions Player => new PlayerActions(this);

    public ButtonsActions Buttons => new ButtonsActions(this);

    public struct PlayerActions
    {
        private readonly InputControl wrapper;

        public PlayerActions(InputControl wrapper)
        {
            this.wrapper = wrapper;
        }

        public InputAction Move => wrapper.playerMove;
        public InputAction Run => wrapper.playerRun;
        public InputAction Fire => wrapper.playerFire;
        public InputAction Defend => wrapper.playerDefend;
        public InputAction Light => wrapper.playerLight;
        public InputAction Interact => wrapper.playerInteract;
    }

    public struct ButtonsActions
    {
        private readonly InputControl wrapper;

        public ButtonsActions(InputControl wrapper)
        {
            this.wrapper = wrapper;
        }

        public InputAction Menu => wrapper.buttonsMenu;
    }
}
