/*
 * Idle state that acts as the hub of the player's state machine. On entry it forces the Idle clip
 * and clears the walk and run flags. Each frame it checks health, menu, dialogue, sleep, movement,
 * attack, defence and light-spell input, in that order, and switches to the matching state.
 */
using UnityEngine;

/// <summary>
/// Hub state polled every frame; except after death, sleep or a paid attack, later checks override
/// earlier switches in the same frame.
/// </summary>
public class PlayerIdolingState : PlayerBaseState
{
    private InputManager _inputManager;
    private Animator myAnimator;
    private CharacterManager _characterManager;
    private DialogueController _dialogueController;

    public PlayerIdolingState(InputManager inputManager, CharacterManager character, Animator animator, DialogueController dialogue)
    {
        myAnimator = animator;
        _characterManager = character;
        _inputManager = inputManager;
        _dialogueController = dialogue;
    }

    public override void EnterState(PlayerStateManager player)
    {
        // Play jumps straight to the Idle clip instead of waiting for a transition out of the
        // previous state's animation.
        myAnimator.Play("Idle");
        Debug.Log("Idling");
        myAnimator.SetBool("isWalking", false);
        myAnimator.SetBool("isRunning", false);
    }

    public override void UpdateState(PlayerStateManager player)
    {
        // Death returns at once, so no menu or move switch below can override it this frame.
        if (_characterManager.GetCurrentHealth() <= 0)
        {
            Debug.Log("Switching to DeadState");
            player.SwitchState(player.DeadState);
            return;
        }
        // The controller is refreshed from its singleton before use each frame; the constructor's
        // reference is not relied on.
        _dialogueController = DialogueController.Instance;
        if (_inputManager.GetMenuInput()) // Toggle pause with ESC key
        {
            player.SwitchState(player.MenuState);
        }
        if(_dialogueController.IsDialogueActive())
        {
            player.SwitchState(player.DialogueState);
        }
        if(_characterManager.IsSleeping)
        {
            player.SwitchState(player.SleepState);
            return;
        }

        // Run needs movement too; run input alone keeps the player idle.
        if (_inputManager.GetMoveInput() != Vector2.zero && !_inputManager.GetRunInput())
        {
            player.SwitchState(player.WalkState);
        }
        else if (_inputManager.GetMoveInput() != Vector2.zero)
        {
            player.SwitchState(player.RunState);
        }

        // Entering the attack needs at least 5 mana and a successful TryUseMana(5); with Mana at 4
        // the press is ignored.
        if (_inputManager.GetAttackInput() && _characterManager.manaManager.Mana >= 5)
        {
             if (_characterManager.TryUseMana(5))
            {
            player.SwitchState(player.AttackState);
            return;
            }
        }

        if (_inputManager.GetDefenceInput())
        {
            player.SwitchState(player.DefendState);
        }

        // The light spell costs 30 and only one may exist at a time: FindObjectOfType looks for
        // any live LPStateManager, and mana is tried only when none is found.
        if (_inputManager.GetLightInput() && _characterManager.manaManager.Mana >= 30)
        {
            LPStateManager existingLightspell = UnityEngine.Object.FindObjectOfType<LPStateManager>();

            if (existingLightspell == null)
            {
                if (_characterManager.TryUseMana(30))
                {
                    // Each switch also calls EnterState, so an overridden state's entry effects
                    // still take place, such as defence setting isDefending.
                    player.SwitchState(player.LightSpellState);
                }
            }
            else
            {
                Debug.Log("Light spell already exists, not casting again.");
            }
        }
    }

    public override void OnCollisionEnter(PlayerStateManager player) { }
}
