/*
 * Pause menu state. Entering it sets the shared CharacterManager pause flag and sets
 * Time.timeScale to 0, unless the flag is already set. Each frame, a menu press while paused
 * clears both and stops the body. Once unpaused, it routes to dead, walk, run or idle, then lets
 * attack, defence or light-spell input override that choice.
 */
using UnityEngine;

public class PlayerMenuState : PlayerBaseState
{
    private InputManager _inputManager;
    private Animator myAnimator;
    private CharacterManager _characterManager;
    private Vector2 _moveDirection;

    public PlayerMenuState(InputManager inputManager, CharacterManager character, Animator animator)
    {
        myAnimator = animator;
        _characterManager = character;
        _inputManager = inputManager;
    }

    public override void EnterState(PlayerStateManager player)
    {
    if(CharacterManager.IsGamePaused == false)
        {
        CharacterManager.SetPause(true); // Set the static variable via the method
        // At a timeScale of 0, Time.deltaTime is 0 and scaled waits such as WaitForSeconds stop
        // advancing, but Update, and so this UpdateState, still runs.
        Time.timeScale = 0f; // Pause the game
        Debug.Log("Game paused");
        }
    }

    public override void UpdateState(PlayerStateManager player)
    {
        if(CharacterManager.IsGamePaused)
        {
            if (_inputManager.GetMenuInput()) // Toggle unpause with ESC key
            {
                CharacterManager.SetPause(false); // Set the static variable back to false
                Time.timeScale = 1f; // Unpause the game
                Debug.Log("Game unpaused");
                player.moveInput = Vector2.zero;
                player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
        }
        // This is not an else, so the frame that unpauses also falls through here and leaves the
        // menu at once.
        if (!CharacterManager.IsGamePaused)
        {
            if(_characterManager.GetCurrentHealth() <= 0)
            {
                player.SwitchState(player.DeadState);
                return;
            }
            // Handle other inputs if necessary when the game is unpaused
            if (_inputManager.GetMoveInput() != Vector2.zero && !_inputManager.GetRunInput())
            {
                player.SwitchState(player.WalkState);
            }
            else if (_inputManager.GetMoveInput() != Vector2.zero)
            {
                player.SwitchState(player.RunState);
            }
            else
            {
                // One of the three movement switches always happens, so each later switch below
                // replaces it, and both states' EnterState run this frame.
                player.SwitchState(player.IdleState);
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
                // This is the same one-spell rule as the idle state: mana is only tried when no
                // LPStateManager exists.
                LPStateManager existingLightspell = UnityEngine.Object.FindObjectOfType<LPStateManager>();

                if (existingLightspell == null)
                {
                    if (_characterManager.TryUseMana(30))
                    {
                        player.SwitchState(player.LightSpellState);
                    }
                }
                else
                {
                    Debug.Log("Light spell already exists, not casting again.");
                }
            }
        }
    }

    public override void OnCollisionEnter(PlayerStateManager player) { }
}
