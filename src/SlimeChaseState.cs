/*
 * Moves a slime toward the object named Player each frame and hands control back to the state
 * manager's dead or idle state based on flags on SlimeManager. EnterState looks up the player and
 * turns on the chasing animation. UpdateState moves first, then checks isDead before canChase, so
 * death wins if both apply.
 */
using UnityEngine;

/// <summary>
/// Slime chase state.
/// </summary>
public class SlimeChaseState : SlimeBaseState
{
    private SlimeManager slimeManager;
    private Animator myAnimator;
    private Rigidbody2D myRigidbody;
    private Transform target;
    private Vector2 moveDirection;

    private float moveSpeed = 2f;

    public SlimeChaseState(Animator animator, Rigidbody2D rb, SlimeManager slimeCharacter)
    {
        slimeManager = slimeCharacter;
        myAnimator = animator;
        myRigidbody = rb;
    }

    public override void EnterState(SlimeStateManager slime)
    {
        GameObject playerObj = GameObject.Find("Player");
        
        if (playerObj != null)
        {
            target = playerObj.transform;
        }
        else
        {
            Debug.LogWarning("Player not found when entering chase state.");
            target = null;
        }
        
        myAnimator.SetBool("isChasing", true); // Transition to chasing animation
        Debug.Log("Slime is chasing you!");
    }

    public override void UpdateState(SlimeStateManager slime)
    {
        // If Chase finds no player, it clears canChase, so the check below switches to idle on the
        // same frame.
        Chase(slime); // Continuously chase the player

        if (slimeManager.isDead)
        {
            slime.SwitchState(slime.DeadState);
            return;
        }

        if (!slimeManager.canChase)
        {
            slime.SwitchState(slime.IdleState);
        }
    }

    public override void OnCollisionEnter(SlimeStateManager slime)
    {
    }

    private void Chase(SlimeStateManager slime)
    {
        // Re-acquire player transform if missing
        if (target == null)
        {
            var player = GameObject.Find("Player");
            if (player != null) target = player.transform;
            else
            {
                // No player found; stop chasing
                slimeManager.canChase = false;
                myAnimator.SetBool("isChasing", false);
                return;
            }
        }

        // Unit vector from slime to player; z is dropped when it becomes a Vector2, and a zero
        // offset stays zero, so the slime holds still. Each call then moves moveSpeed ×
        // fixedDeltaTime, which is 0.04 units at a 0.02 s step.
        Vector2 direction = (target.position - slimeManager.transform.position).normalized;

        myAnimator.SetFloat("InputX", direction.x); // Horizontal movement
        myAnimator.SetFloat("InputY", direction.y); // Vertical movement

        // Move slime toward player's position
        myRigidbody.MovePosition(myRigidbody.position + direction * moveSpeed * Time.fixedDeltaTime);
    }
}
