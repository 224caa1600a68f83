/*
 * Light-spell cast state. On entry it stops the player, plays the spell sound, fires the casting
 * trigger and spawns the lightspell prefab 1.5 units along the player's right axis. A coroutine
 * then holds the player for the cast clip's length plus one second before choosing dead, run, walk
 * or idle. Meanwhile UpdateState only watches for death and the menu.
 */
using UnityEngine;

public class PlayerLightSpellState : PlayerBaseState
{
    private InputManager _inputManager;
    private Animator myAnimator;
    private Vector2 _moveDirection;
    private CharacterManager _characterManager;
    private Coroutine spellAnimationRoutine;

    public PlayerLightSpellState(InputManager inputManager, CharacterManager character, Animator animator)
    {
        myAnimator = animator;
        _characterManager = character;
        _inputManager = inputManager;
    }

    public override void EnterState(PlayerStateManager player)
    {
        Debug.Log("LightSpellCasting");
        player.moveInput = Vector2.zero;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        SoundEffectManager.Play("Spell");

        myAnimator.SetTrigger("isSpellCasting");
        // transform.right is the local x axis, so an unrotated player at (x, y) spawns the spell
        // at (x + 1.5, y), and a rotated player moves that spot with it.
        Vector3 spawnPosition = player.transform.position + player.transform.right * 1.5f;
        GameObject.Instantiate(player.lightspell, spawnPosition, Quaternion.identity); 

        spellAnimationRoutine = player.StartCoroutine(WaitForSpellAnimation(player));
    }

    /// <summary>
    /// Death wins over the menu; either stops the hold's coroutine, so it cannot switch out of the
    /// next state later.
    /// </summary>
    public override void UpdateState(PlayerStateManager player)
    {
        if(_characterManager.GetCurrentHealth() <= 0)
        {
            player.StopCoroutine(spellAnimationRoutine);
            player.SwitchState(player.DeadState);
            return;
        }
        if (_inputManager.GetMenuInput())
        {
            player.StopCoroutine(spellAnimationRoutine);
            player.SwitchState(player.MenuState);
        }
    }

    public override void OnCollisionEnter(PlayerStateManager player) { }

    private System.Collections.IEnumerator WaitForSpellAnimation(PlayerStateManager player)
    {
        // The Animator acts on the trigger in its next update, so the clip is read a frame later.
        yield return null;

        // Get the length of the spell animation
        AnimatorStateInfo stateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        float animationLength = stateInfo.length;

        player.moveInput = Vector2.zero;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // For example, a 0.8 second cast clip keeps the player in this state for 1.8 seconds after
        // the frame it was read.
        yield return new WaitForSeconds(animationLength + 1f);

        // The exit priority is death first, then movement with run over walk, else idle.
        if(_characterManager.GetCurrentHealth() <= 0)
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
}
