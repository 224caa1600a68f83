using System.Collections;
using UnityEngine;

/// <summary>
/// Holds a one-second block, with isDefending raised on the character, then returns to movement or
/// idle.
/// </summary>
public class PlayerDefendState : PlayerBaseState
{
    private InputManager _inputManager;
    private Animator myAnimator;
    private Vector2 _moveDirection;
    private CharacterManager _characterManager;
    private Coroutine defenceRoutine;

    public PlayerDefendState(InputManager inputManager, CharacterManager character, Animator animator)
    {
        myAnimator = animator;
        _characterManager = character;
        _inputManager = inputManager;
    }

    public override void EnterState(PlayerStateManager player)
    {
        // Set before anything else so defence applies from the first frame of this state.
        _characterManager.isDefending = true;
        Debug.Log("Defending");
        player.moveInput = Vector2.zero;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        myAnimator.SetBool("isDefending", true);
        
        // The hold is a fixed one second regardless of clip length.
        defenceRoutine = player.StartCoroutine(WaitForDefenceAnimation(player));
    }

    public override void UpdateState(PlayerStateManager player)
    {
        if (_inputManager.GetMenuInput())
        {
            // The menu ends the hold, so its coroutine cannot switch out of the menu later.
            player.StopCoroutine(defenceRoutine);
            myAnimator.SetBool("isDefending", false);
            _characterManager.isDefending = false;
            player.SwitchState(player.MenuState);
        }
    }

    public override void OnCollisionEnter(PlayerStateManager player) { }
    
    private IEnumerator WaitForDefenceAnimation(PlayerStateManager player)
    {
        // Get the length of the defence animation
        float animationLength = myAnimator.GetCurrentAnimatorStateInfo(0).length;

        // Hold the defence for one second
        yield return new WaitForSeconds(1f);

        // After the animation, transition to idle or movement state as needed
        myAnimator.SetBool("isDefending", false);
        // Cleared here, on every branch, before choosing the next state, or when the menu ends the
        // hold.
        _characterManager.isDefending = false;

        if (_inputManager.GetMoveInput() != Vector2.zero)
        {
            if (_inputManager.GetRunInput())
            {
                _characterManager.isDefending = false;
                player.SwitchState(player.RunState);
            }
            else
            {
                _characterManager.isDefending = false;
                player.SwitchState(player.WalkState);
            }
        }
        else
        {
            _characterManager.isDefending = false;
            player.SwitchState(player.IdleState);
        }
    }
}
