/*
 * Attack state. On entry it halts the player, picks one of three attack animations at random,
 * plays the attack sound and starts two coroutines on the player. One fires a bullet toward the
 * mouse after 0.1 seconds. The other waits for the animation, leaving early on death or movement
 * input, and otherwise chooses dead, run, walk or idle when the clip ends. UpdateState only
 * watches for death and the menu, so the normal exit back to movement lives in that coroutine.
 */
using UnityEngine;
using System.Collections;

public class PlayerAttackState : PlayerBaseState
{
    private InputManager _inputManager;
    private Animator myAnimator;
    private Vector2 _moveDirection;
    private CharacterManager _characterManager;
    private Coroutine attackAnimationRoutine;

    public PlayerAttackState(InputManager inputManager, CharacterManager character, Animator animator)
    {
        myAnimator = animator;
        _characterManager = character;
        _inputManager = inputManager;
    }

    public override void EnterState(PlayerStateManager player)
    {
        Debug.Log("Attacking");
        player.moveInput = Vector2.zero;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        
        // Random.Range with int arguments excludes the maximum, so AttackCount is 0, 1 or 2.
        int randomAttack = UnityEngine.Random.Range(0, 3);
        myAnimator.SetInteger("AttackCount", randomAttack);

        myAnimator.SetBool("isAttackingB", true);

        SoundEffectManager.Play("Attack");

        // The shot's coroutine outlives this state, so it still fires even if the attack is
        // interrupted within 0.1 seconds; the animation's is stopped when death or the menu ends it.
        player.StartCoroutine(WaitBeforeShooting(player));

        attackAnimationRoutine = player.StartCoroutine(WaitForAttackAnimation(player));
    }

    /// <summary>
    /// Death wins over the menu; either stops the attack's coroutine, so it cannot switch out of the
    /// next state later.
    /// </summary>
    public override void UpdateState(PlayerStateManager player)
    {
        if(_characterManager.GetCurrentHealth() <= 0)
        {
            player.StopCoroutine(attackAnimationRoutine);
            player.SwitchState(player.DeadState);
            return;
        }
        if (_inputManager.GetMenuInput())
        {
            player.StopCoroutine(attackAnimationRoutine);
            myAnimator.SetBool("isAttackingB", false);
            player.SwitchState(player.MenuState);
        }
    }

    public override void OnCollisionEnter(PlayerStateManager player) { }

    private IEnumerator WaitForAttackAnimation(PlayerStateManager player)
    {
        // Get the length of the attack animation
        AnimatorStateInfo stateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);

        // Wait for the animation to complete
        yield return new WaitForSeconds(0.5f);

        // After a fixed half-second wait, this polls once per frame until layer 0's normalizedTime
        // reaches 1. stateInfo is a struct copy, so it is refreshed after each yield; without that
        // the value would never change and the loop would not end.
        while (stateInfo.normalizedTime < 1.0f)
        {
            // Check for interruption
            if (_characterManager.GetCurrentHealth() <= 0)
            {
                player.SwitchState(player.DeadState);
                yield break;
            }
            else if (_inputManager.GetMoveInput() != Vector2.zero)
            {
                // Movement cancels the rest of the swing: the attack flag is cleared and run input
                // picks run over walk.
                myAnimator.SetBool("isAttackingB", false);
                if (_inputManager.GetRunInput())
                {
                    player.SwitchState(player.RunState);
                }
                else
                {
                    player.SwitchState(player.WalkState);
                }
                yield break; // Exit attack state immediately
            }

            yield return null;
            stateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        }

        // After attack completes, transition to WalkState or IdleState
        myAnimator.SetBool("isAttackingB", false);

        // The exit priority matches the loop's: death first, then movement with run over walk,
        // else idle.
        if (_characterManager.GetCurrentHealth() <= 0)
        {
            player.SwitchState(player.DeadState);
        }
        else if (_inputManager.GetMoveInput() != Vector2.zero)
        {
            if (_inputManager.GetRunInput())
            {
                player.SwitchState(player.RunState);
            }
            else
            {
                player.SwitchState(player.WalkState);
            }
        }
        else
        {
            player.SwitchState(player.IdleState);
        }
    }

    private IEnumerator WaitBeforeShooting(PlayerStateManager player)
    {
        yield return new WaitForSeconds(0.1f);

        // The aim is read from the mouse when the shot fires, 0.1 seconds after entry, not at the
        // click; z is zeroed so the direction stays in the 2D plane.
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0f;

        Vector2 shootingDirection = (mousePos - player.transform.position).normalized;

        // These are the same direction floats the run state feeds from movement input, here set to
        // the shot's unit direction.
        myAnimator.SetFloat("InputX", shootingDirection.x);
        myAnimator.SetFloat("InputY", shootingDirection.y);

        // The bullet spawns at the gun transform with no rotation, so its travel direction comes
        // only from SetDirection.
        GameObject bulletObject = GameObject.Instantiate(player.bullet, player.gun.position, Quaternion.identity);
        Bullet bullet = bulletObject.GetComponent<Bullet>();
        bullet.SetDirection(shootingDirection);
    }
}
