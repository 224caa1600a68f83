using UnityEngine;

/// <summary>
/// Firefly state manager
/// </summary>
public class BFFStateManager : MonoBehaviour
{
    public Vector2 moveInput;
    private BFFBaseState currentState;
    public Animator myAnimator;
    public Transform waypointParent;
    public Rigidbody2D rb;

    // Instantiating firefly states
    public BFFIdleState IdleState;
    public BFFChaseState ChaseState;
    public BFFDeadState DeadState;

    /// <summary>
    /// States are built here, so IdleState, ChaseState and DeadState stay null until Start has run.
    /// </summary>
    void Start()
    {
        IdleState = new BFFIdleState(myAnimator, rb, waypointParent);
        ChaseState = new BFFChaseState(myAnimator);
        DeadState = new BFFDeadState(myAnimator);

        currentState = IdleState;
        //Enter the idle state to choose random movement
        currentState.EnterState(this);
    }

    void Update()
    {
        //Update the current state
        currentState.UpdateState(this);
    }

    //Allows fireflys to change between states
    public void SwitchState(BFFBaseState state)
    {
        // EnterState runs on every switch, even to the current state, so idle rereads its
        // waypoints and restarts at the first one.
        currentState = state;
        state.EnterState(this);
    }
}
