/*
 * Drives a spawned light spell through casting, idling and breaking states that share one
 * CountdownTimer and Animator. Start looks up the tagged player, builds the three states and
 * enters casting; each frame Update hands control to the current state, which calls SwitchState to
 * move on. Casting marks the timer as burning when its clip ends, idling follows the player until
 * the timer runs out, and breaking destroys this object.
 */
using UnityEngine;

public class LPStateManager : MonoBehaviour
{
    public static LPStateManager Instance { get; private set; }

    public CountdownTimer countdownTimer;

    public Vector2 moveInput;

    private LSBaseState currentState;

    public Animator myAnimator;

    public Transform player;

    public LSCastingState CastingState;
    public LSIdlingState IdlingState;
    public LSBreakingState BreakingState;

    private void Awake()
    {
        // Enforce Singleton Pattern
        if (Instance != null && Instance != this)
        {
            // A second copy destroys itself and returns before taking Instance, so the first one
            // keeps it.
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Find Player dynamically
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        if (playerObject != null)
        {
            player = playerObject.transform;
        }
        else
        {
            Debug.LogWarning("Player not found in scene!");
        }

        // Initialize states
        IdlingState = new LSIdlingState(myAnimator, countdownTimer);
        CastingState = new LSCastingState(myAnimator, countdownTimer);
        BreakingState = new LSBreakingState(myAnimator);

        currentState = CastingState;
        currentState.EnterState(this);
    }

    void Update()
    {
        currentState.UpdateState(this);
    }

    public void SwitchState(LSBaseState state)
    {
        currentState = state;
        state.EnterState(this);
    }

    public void OnCastingAnimationEnd()
    {
        SwitchState(IdlingState);
    }
}
