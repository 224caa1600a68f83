/*
 * Run state. Each frame, UpdateState checks for death, moves the body through HandleMovement, then
 * checks menu, dialogue, sleep, attack, defence and the light spell. It finally picks idle or walk
 * from this frame's movement and run input. HandleMovement copies the move input into
 * _moveDirection, feeds the animator's direction floats, sets velocity at runSpeed and sets
 * isRunning. The Rigidbody2D and BoxCollider2D are fetched on entry, so HandleMovement depends on
 * EnterState having run first.
 */
using System;
using UnityEngine;

public class PlayerRunState : PlayerBaseState
{
    private Rigidbody2D myRigidbody;
    private BoxCollider2D myFeetCollider;

    private Animator myAnimator;
    private Vector2 _moveDirection;
    private InputManager _inputManager;
    private CharacterManager _characterManager;
    private DialogueController _dialogueController;

    public float runSpeed = 7f;

    public PlayerRunState(InputManager inputManager, CharacterManager character, Animator animator, DialogueController dialogue)
    {
        myAnimator = animator;
        _characterManager = character;
        _inputManager = inputManager;
        _dialogueController = dialogue;
    }

    public override void EnterState(PlayerStateManager player)
    {
        Debug.Log("Running");
        myRigidbody = player.GetComponent<Rigidbody2D>();
        myFeetCollider = player.GetComponent<BoxCollider2D>();
    }

    public override void UpdateState(PlayerStateManager player)
    {
        _dialogueController = DialogueController.Instance;
        if(_characterManager.GetCurrentHealth() <= 0)
        {
            player.SwitchState(player.DeadState);
            return;
        }
        // Movement is applied before any switch, so velocity is set even on a frame that then
        // leaves the state; states such as attack and dialogue zero it on entry.
        HandleMovement(player);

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

        if (_inputManager.GetLightInput() && _characterManager.manaManager.Mana >= 30)
        {
            LPStateManager existingLightspell = UnityEngine.Object.FindObjectOfType<LPStateManager>();

            if (existingLightspell == null)
            {
                if (_characterManager.TryUseMana(30))
                {
                    player.SwitchState(player.LightSpellState);
                    return;
                }
            }
            else
            {
                Debug.Log("Light spell already exists, not casting again.");
            }
        }

        // Placed last, so it overrides a menu, dialogue or defence switch made earlier this frame.
        if (_moveDirection == Vector2.zero)
        {
            // _moveDirection was filled by HandleMovement above, so this reads the same frame's
            // input.
            player.SwitchState(player.IdleState);
        }
        else if (!_inputManager.GetRunInput())
        {
            player.SwitchState(player.WalkState);
        }
    }

    public override void OnCollisionEnter(PlayerStateManager player) { }
    
    private void HandleMovement(PlayerStateManager player)
    {
        _moveDirection = _inputManager.GetMoveInput();

        // Handle input movement
        if (_inputManager.GetMoveInput() != Vector2.zero )
        {
            // With diagonal input only the horizontal part reaches the animator; for example,
            // (0.7, 0.7) gives an InputX of 0.7 and an InputY of 0.
            if(_moveDirection.x !=0 &&  _moveDirection.y != 0)
            {
                myAnimator.SetFloat("InputX", _moveDirection.x);
                myAnimator.SetFloat("InputY",0);
            }
            else
            {
                myAnimator.SetFloat("InputX", _moveDirection.x);
                myAnimator.SetFloat("InputY",_moveDirection.y);
            }        
        }
        bool isMoving = Mathf.Abs(_moveDirection.x) > Mathf.Epsilon || Mathf.Abs(_moveDirection.y) > Mathf.Epsilon;
        // Velocity scales the raw input by runSpeed; for example, input (1, 0) gives (7, 0).
        myRigidbody.velocity = new Vector2(_moveDirection.x * runSpeed, _moveDirection.y * runSpeed);
        // isRunning needs both movement above Epsilon and run input, so it stays false while
        // standing still with run held.
        myAnimator.SetBool("isRunning", isMoving && _inputManager.GetRunInput());
    }
}
