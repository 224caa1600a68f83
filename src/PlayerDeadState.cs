/*
 * Death state. On entry it sets the death animation, plays the death sound and starts a coroutine;
 * UpdateState keeps the body's velocity at zero. The coroutine then marks the character dead, lets
 * GameMenuLoader load and destroys the player object, in that order.
 */
using UnityEngine;

public class PlayerDeadState : PlayerBaseState
{
    private InputManager _inputManager;
    private CharacterManager _characterManager;
    private Animator myAnimator;
    private Vector2 _moveDirection;

    public PlayerDeadState(InputManager inputManager, CharacterManager characterManager, Animator animator)
    {
        _inputManager = inputManager;
        _characterManager = characterManager;
        myAnimator = animator;
    }

    public override void EnterState(PlayerStateManager player)
    {
        Debug.Log("Dead");
        myAnimator.SetBool("isDead", true);
        SoundEffectManager.Play("Death");

        player.StartCoroutine(WaitAndLoadScene(player));
        
    }

    public override void UpdateState(PlayerStateManager player) 
    { 
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
    
    public override void OnCollisionEnter(PlayerStateManager player) { }

    private System.Collections.IEnumerator WaitAndLoadScene(PlayerStateManager player)
    {
        // Both conditions are needed, because normalizedTime alone could already be at least 1 for
        // the clip that was playing before the Animator moved into Death.
        yield return new WaitUntil(() => 
            myAnimator.GetCurrentAnimatorStateInfo(0).IsName("Death") &&
            myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f
        );

        yield return new WaitForSeconds(1f);

        _characterManager.isDead = true;
        
        yield return new WaitForSeconds(2f);

        GameMenuLoader.Instance.canLoad = true;

        GameObject.Destroy(player.gameObject);
    }
}
