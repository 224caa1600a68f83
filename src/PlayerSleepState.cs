/*
 * Sleep state. On entry it jumps to the WitchSleep clip and starts a coroutine that, five seconds
 * later, starts the UIFade fade to black and loads the CutsceneTwo scene. Meanwhile each frame
 * holds the body's velocity at zero.
 */
using UnityEngine;
using System.Collections;

public class PlayerSleepState : PlayerBaseState
{
    private InputManager _inputManager;
    private Animator myAnimator;
    private Vector2 _moveDirection;

    public PlayerSleepState(InputManager inputManager, Animator animator)
    {
        _inputManager = inputManager;
        myAnimator = animator;
    }

    public override void EnterState(PlayerStateManager player)
    {
        Debug.Log("Sleeping");
        myAnimator.Play("WitchSleep");
        player.StartCoroutine(DelayedFadeToBlack());
    }

    public override void UpdateState(PlayerStateManager player) 
    { 
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
    
    public override void OnCollisionEnter(PlayerStateManager player) { }

    private IEnumerator DelayedFadeToBlack()
    {
        yield return new WaitForSeconds(5f); // Wait for 5 seconds

         Singleton<UIFade>.Instance.FadeToBlack();
         // LoadScene is called in the same frame as FadeToBlack.
         UnityEngine.SceneManagement.SceneManager.LoadScene("CutsceneTwo");
    }
}
