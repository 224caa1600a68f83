/*
 * Owns the player's state machine. Start builds one instance of each of the ten states, passing
 * them the shared InputManager, CharacterManager and Animator, plus the DialogueController for
 * four of them, then enters idle. Update hands control to the current state each frame, and states
 * move on by calling SwitchState. Those states read and write the public fields here, such as
 * moveInput, the bullet prefab, the gun transform and the lightspell prefab.
 */
using UnityEngine;

public class PlayerStateManager : Singleton<PlayerStateManager>
{
    public Vector2 moveInput; // Declare moveInput

    private PlayerBaseState currentState;

    public PlayerIdolingState IdleState;
    public PlayerWalkingState WalkState;
    public PlayerRunState RunState;
    public PlayerAttackState AttackState;
    public PlayerDefendState DefendState;
    public PlayerLightSpellState LightSpellState;
    public PlayerDeadState DeadState;
    public PlayerDialogueState DialogueState;
    public PlayerMenuState MenuState;
    public PlayerSleepState SleepState;

    public InputManager inputManager;

    public CharacterManager characterManager;

    public Animator myAnimator;

    public DialogueController dialogueController;

    [Header("Attack")]
    [SerializeField] public GameObject bullet;
    [SerializeField] public Transform gun;
    [Header("LightSpell")]
    [SerializeField] public GameObject lightspell;
    [Header("SoundAttack")]
    [SerializeField] public AudioClip bulletSFX;
    [SerializeField] public float bulletVolume = 1f;

    void Start()
    {
        // Initiate the states
        IdleState = new PlayerIdolingState(inputManager, characterManager, myAnimator, dialogueController);
        WalkState = new PlayerWalkingState(inputManager, characterManager, myAnimator, dialogueController);
        RunState = new PlayerRunState(inputManager, characterManager, myAnimator, dialogueController);
        DefendState = new PlayerDefendState(inputManager, characterManager, myAnimator);
        AttackState = new PlayerAttackState(inputManager, characterManager, myAnimator);
        LightSpellState = new PlayerLightSpellState(inputManager, characterManager, myAnimator);
        DeadState = new PlayerDeadState(inputManager, characterManager, myAnimator);
        DialogueState = new PlayerDialogueState(inputManager, characterManager, myAnimator, dialogueController);
        MenuState = new PlayerMenuState(inputManager, characterManager, myAnimator);
        SleepState = new PlayerSleepState(inputManager, myAnimator);

        currentState = IdleState;
        currentState.EnterState(this);
    }

    void Update()
    {
        currentState.UpdateState(this);
    }

    /// <summary>
    /// No exit hook runs for the old state. EnterState runs on every call, even when the new state
    /// equals the current one, and several calls in one frame run each entry in turn.
    /// </summary>
    public void SwitchState(PlayerBaseState state)
    {
        currentState = state;
        state.EnterState(this);
    }
}
