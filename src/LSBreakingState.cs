using System.Collections;
using UnityEngine;

/// <summary>
/// Terminal state: plays the break animation and then destroys the light object.
/// </summary>
public class LSBreakingState : LSBaseState
{
    private Animator myAnimator;  // Local reference to Animator component

    public LSBreakingState(Animator animator)
    {
        myAnimator = animator;
    }

    public override void EnterState(LPStateManager light)
    {
        myAnimator.SetTrigger("isBreaking");
        Debug.Log("Breaking");

        // Start coroutine to destroy the object after animation
        light.StartCoroutine(BreakAfterTime(light));
    }

    public override void UpdateState(LPStateManager light)
    {
    }

    public override void OnCollisionEnter(LPStateManager light)
    {
        // No specific behavior needed for this state
    }

    /// <summary>
    /// The frame wait lets the trigger take effect before the clip length is read.
    /// </summary>
    private IEnumerator BreakAfterTime(LPStateManager light)
    {
        // Wait until the end of the frame to ensure animation state is fully updated
        yield return new WaitForEndOfFrame();

        // Get the current animator state and its length
        AnimatorStateInfo stateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        // The Animator may not have reached the break clip yet, so this length can belong to the
        // previous clip.
        float breakDuration = stateInfo.length;  // Get the animation length dynamically

        // Wait for the dynamically calculated break duration before destroying the object
        yield return new WaitForSeconds(breakDuration > 0 ? breakDuration : 1f);  // Fallback to 1 second if length is 0

        // Destroy the game object after the animation is complete
        Debug.Log("Destroying object: " + light.gameObject.name);
        // Destroying the object also stops this coroutine and clears the singleton's target
        // object.
        GameObject.Destroy(light.gameObject);
    }
}
