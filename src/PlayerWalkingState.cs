using UnityEngine;

/// <summary>
/// Walking state of the player state machine; each frame it moves the body and checks every way out
/// of walking in a fixed order.
/// </summary>
public class PlayerWalkingState : PlayerBaseState
{
    private Rigidbody2D myRigidbody;
    private BoxCollider2D myFeetCollider;
    private Animator myAnimator;

    private Vector2 _moveDirection;

    private InputManager _inputManager;
    private CharacterManager _characterManager;

    //dialogue system
    private DialogueController _dialogueController;

    public float walkSpeed = 4f;

    public PlayerWalkingState(InputManager inputManager, CharacterManager character, Animator animator, DialogueController dialogue)
    {
        myAnimator = animator;
        _characterManager = character;
        _inputManager = inputManager;
        _dialogueController = dialogue;
    }

    public override void EnterState(PlayerStateManager player)
    {
        Debug.Log("Walking");
        // Rigidbody and feet collider are fetched on every entry, so they are never read before
        // the first EnterState.
        myRigidbody = player.GetComponent<Rigidbody2D>();
        myFeetCollider = player.GetComponent<BoxCollider2D>();
    }
    
    public override void UpdateState(PlayerStateManager player)
    {
        
        // Re-read from the singleton every frame, replacing the controller given to the
        // constructor.
        _dialogueController = DialogueController.Instance;

        // Sleep, death and a paid attack or spell return at once; after any other switch, later
        // checks in the same frame can switch again and the last match wins.
        if (_characterManager.IsSleeping)
        {
            player.SwitchState(player.SleepState);
            return;
        }

        if (_characterManager.GetCurrentHealth() <= 0)
        {
          player.SwitchState(player.DeadState);
          return;
        }
        // Runs before the idle/run checks so that _moveDirection holds this frame's input when
        // they read it.
        HandleMovement(player);

        if (_inputManager.GetMenuInput())
        {
            player.SwitchState(player.MenuState);
        }

        if (_dialogueController.IsDialogueActive())
        {
            player.SwitchState(player.DialogueState);
        }

        // Check if the attack button is pressed and if the player has enough mana
        if (_inputManager.GetAttackInput() && _characterManager.manaManager.Mana >= 5)
        {
            // Attempt to use 5 mana for the attack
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

        // Light Spell Cast
        if (_inputManager.GetLightInput() && _characterManager.manaManager.Mana >= 30)
        {
            // Check if a light object already exists
            if (Object.FindObjectOfType<LPStateManager>() == null)
            {
                // Only cast the spell if no light object exists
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

        // With no input this always switches to idle, overriding a menu, dialogue or defence switch
        // made above in the same frame.
        if (_moveDirection != Vector2.zero)
        {
            if (_inputManager.GetRunInput())
            {
                player.SwitchState(player.RunState);
            }
        }
        else
        {
            player.SwitchState(player.IdleState);
        }
    }

    public override void OnCollisionEnter(PlayerStateManager player)
    {
        
    }

    private void HandleMovement(PlayerStateManager player)
    {
        _moveDirection = _inputManager.GetMoveInput();
        // Update animation parameters only during walking

        if (_inputManager.GetMoveInput() != Vector2.zero)
        {
            // On a diagonal the vertical parameter is zeroed so the horizontal facing sprite is
            // shown.
            if (_moveDirection.x != 0 && _moveDirection.y != 0)  // Moving diagonally
            {
                myAnimator.SetFloat("InputX", _moveDirection.x); // Prioritize horizontal movement sprite
                myAnimator.SetFloat("InputY", 0);                // Set vertical input to 0 to prevent "idle back"
            }
            else
            {
                myAnimator.SetFloat("InputX", _moveDirection.x);
                myAnimator.SetFloat("InputY", _moveDirection.y);
            }
        }

        bool isMovingHorizontally = Mathf.Abs(_moveDirection.x) > Mathf.Epsilon;
        bool isMovingVertically = Mathf.Abs(_moveDirection.y) > Mathf.Epsilon;

        // Apply movement
        myRigidbody.velocity = new Vector2(_moveDirection.x * walkSpeed, _moveDirection.y * walkSpeed);

        // Set the walking state based on movement
        myAnimator.SetBool("isWalking", isMovingHorizontally || isMovingVertically);
    }
}
