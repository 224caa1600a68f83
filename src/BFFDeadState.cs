/*
 * Firefly state the manager can switch to; it stores the animator passed to its constructor
 * alongside the three hooks BFFBaseState requires.
 */
using System.Security.Cryptography;
using UnityEngine;

public class BFFDeadState : BFFBaseState
{
    private Animator myAnimator;
    public BFFDeadState(Animator animator)
    {
        myAnimator = animator;
    }

    public override void EnterState(BFFStateManager firefly)
    {
      
    }
    public override void UpdateState(BFFStateManager firefly)
    {

    }
    public override void OnCollisionEnter(BFFStateManager firefly)
    {

    }
}
