/*
 * Dialogue state. On entry it forces the Idle clip, clears the walk and run flags and stops the
 * body. Each frame it returns to idle once the DialogueController singleton reports no active
 * dialogue.
 */
using UnityEngine;

public class PlayerDialogueState : PlayerBaseState
{
    private InputManager _inputManager;
    private Animator myAnimator;
    private CharacterManager _characterManager;
    private DialogueController _dialogueController;

    public PlayerDialogueState(InputManager inputManager, CharacterManager character, Animator animator, DialogueController dialogue)
    {
        myAnimator = animator;
        _characterManager = character;
        _inputManager = inputManager;
        _dialogueController = dialogue;
    }

    public override void EnterState(PlayerStateManager player)
    {
        myAnimator.Play("Idle");
        Debug.Log("In Dialogue");
        myAnimator.SetBool("isWalking", false);
        myAnimator.SetBool("isRunning", false);
        player.moveInput = Vector2.zero;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public override void UpdateState(PlayerStateManager player)
    {
        // The controller is re-read from its singleton every frame instead of using the reference
        // passed to the constructor.
        _dialogueController = DialogueController.Instance;

        if (!_dialogueController.isDialogueActive)
        {
            player.SwitchState(player.IdleState);
        }
    }

    public override void OnCollisionEnter(PlayerStateManager player) { }
}
