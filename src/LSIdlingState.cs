/*
 * Idle phase of the light spell. On entry it sets the burning animation flag and restarts the
 * shared countdown. Each frame it then hovers near the player and hands off to the breaking state
 * once the countdown reaches zero.
 */
using UnityEngine;

public class LSIdlingState : LSBaseState
{
    private Animator myAnimator;
    private CountdownTimer countdownTimer;

    private float followSpeed = 10f;
    private float floatSpeed = 2f;
    private float floatHeight = 0.3f;

    public LSIdlingState(Animator animator, CountdownTimer timerComponent)
    {
        myAnimator = animator;
        countdownTimer = timerComponent;
    }

    public override void EnterState(LPStateManager light)
    {
        // Set the Animator's boolean parameter "isBurning" to true
        myAnimator.SetBool("isBurning", true);
        Debug.Log("Idling");
        countdownTimer.ResetTimer();
        countdownTimer.StartTimer();
    }

    public override void UpdateState(LPStateManager light)
    {
        // Check player and follow
        if (light.player != null) 
        {
            // The target sits one unit right of and one unit above the player, bobbing up and down
            // by 0.3 on a sine wave with a period of about 3.1 seconds.
            Vector3 target = light.player.position + new Vector3(
                1f, 
                1f + Mathf.Sin(Time.time * floatSpeed) * floatHeight, // Floating motion
                0          
            );
            
            // Each frame closes followSpeed times deltaTime of the gap, about 0.17 at 60 fps;
            // Vector3.Lerp clamps that factor at 1, so below 10 fps it snaps onto the target.
            light.transform.position = Vector3.Lerp(light.transform.position, target, followSpeed * Time.deltaTime);
        }

        // Switch to breaking state if timer is finished
        if (countdownTimer.IsTimerFinished)
        {
            light.SwitchState(light.BreakingState);
            Debug.Log("Switched to another state after 2 minutes");
        }
    }

    public override void OnCollisionEnter(LPStateManager light)
    {
    }
}
