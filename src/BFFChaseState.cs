/*
 * Firefly state that keeps the animator passed to its constructor and writes a log message when
 * the manager enters it.
 */
using System.Security.Cryptography;
using UnityEngine;

public class BFFChaseState : BFFBaseState
{
    private Animator myAnimator;
    public BFFChaseState(Animator animator)
    {
        myAnimator = animator;
    }

    public override void EnterState(BFFStateManager firefly)    
    {
        Debug.Log("Slime is chasing!");
    }
    public override void UpdateState(BFFStateManager firefly)
    {

    }
    public override void OnCollisionEnter(BFFStateManager firefly)
    {


    }
}
