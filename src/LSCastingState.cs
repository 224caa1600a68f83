using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the cast clip, then raises IsBurning so the next update switches to idling.
/// </summary>
public class LSCastingState : LSBaseState
{
    private CountdownTimer countdownTimer;
    private Animator myAnimator;  // Local reference to Animator component

    public LSCastingState(Animator animator, CountdownTimer timerComponent)
    {
        myAnimator = animator;
        countdownTimer = timerComponent;
    }

    public override void EnterState(LPStateManager light)
    {
        Debug.Log("Idling");
        
        // Play starts the clip directly, bypassing transitions, so its length is readable from the
        // next frame.
        myAnimator.Play("LightSpellCast");
        
        // Start coroutine to wait for the animation to finish before switching states
        light.StartCoroutine(SwitchToIdleAfterAnimation(light));
    }

    public override void UpdateState(LPStateManager light)
    {
        // Checked every frame; the switch happens on the first update after the coroutine sets the
        // flag.
        if (countdownTimer.IsBurning)
        {
            light.SwitchState(light.IdlingState);
        }
    }

    public override void OnCollisionEnter(LPStateManager light) { }

    private IEnumerator SwitchToIdleAfterAnimation(LPStateManager light)
    {
        // The Animator switches to the played clip in its next update, so wait a frame first.
        yield return null;

        // Wait for the length of the current animation
        yield return new WaitForSeconds(myAnimator.GetCurrentAnimatorStateInfo(0).length); 

        // The flag stays true afterwards; any later re-entry into casting switches to idling at
        // once.
        countdownTimer.IsBurning = true;
    }
}
