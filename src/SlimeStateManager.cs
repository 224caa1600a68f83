using UnityEngine;

/// <summary>
///  Slime state manager
/// </summary>
public class SlimeStateManager : MonoBehaviour
{
    public Vector2 moveInput;
    private SlimeBaseState currentState;

    public Animator myAnimator;

    // Instantiating slime states
    public SlimeIdleState IdleState;
    public SlimeChaseState ChaseState;
    public SlimeDeadState DeadState;

    public SlimeManager slimeManager;

    // Physics
    public Rigidbody2D rb;

    void Start()
    {
        // All three states share one Animator, Rigidbody2D and SlimeManager.
        IdleState = new SlimeIdleState(myAnimator, rb, slimeManager);
        ChaseState = new SlimeChaseState(myAnimator, rb, slimeManager);
        DeadState = new SlimeDeadState(myAnimator, slimeManager);

        currentState = IdleState;
        //Enter the idle state to choose random movement
        currentState.EnterState(this);
    }

    void Update()
    {
        //Update the current state
        currentState.UpdateState(this);
    }

    //Allows sliimes to change between states
    public void SwitchState(SlimeBaseState state)
    {
        // Re-entering a state reruns EnterState, so idle collects its waypoints again and restarts
        // at index 0.
        currentState = state;
        state.EnterState(this);
    }
}
