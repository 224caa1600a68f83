/*
 * Moves a firefly's Rigidbody2D through the children of a waypoint parent, pausing at each one,
 * and adds an up-and-down bob on top. EnterState collects the waypoints and seeds an unbobbed base
 * position from the body. Each UpdateState moves that base toward the current waypoint unless a
 * wait is running, then writes base plus bob to the body. Reaching a waypoint starts a coroutine
 * on the state manager that holds movement, then picks the next index.
 */
using UnityEngine;

/// <summary>
/// Firefly idle and roaming state.
/// </summary>
public class BFFIdleState : BFFBaseState
{
    /// <summary>
    /// Filled in the parent's child order, so sibling order in the hierarchy sets the route.
    /// </summary>
    private Transform[] waypoints;
    private int currentWaypointIndex;
    private float moveSpeed = 0.7f;
    private float waitTime = 2f;
    private bool loopWaypoints = true;
    private float bounceHeight = 0.4f; // Height of the bounce

    private bool isWaiting;
    private Animator myAnimator;
    private Rigidbody2D myRigidbody;
    private Vector2 moveDirection;
    /// <summary>
    /// Path position without the bob, kept apart so the bob offset never builds up in the route.
    /// </summary>
    private Vector2 basePosition;

    private Transform waypointParent;

    /// <summary>
    /// The bob offset is sin(time × 0.8) × 0.4, so it swings between -0.4 and +0.4 units, with a
    /// period of about 7.9 seconds.
    /// </summary>
    private float bounceSpeed = 0.8f; // Speed of the bounce

    public BFFIdleState(Animator animator, Rigidbody2D rb, Transform wpParent)
    {
        myAnimator = animator;
        myRigidbody = rb;
        waypointParent = wpParent;
    }

    public override void EnterState(BFFStateManager firefly)
    {
        Debug.Log("Firefly is idling and roaming.");
        waypoints = new Transform[waypointParent.childCount];

        for (int i = 0; i < waypointParent.childCount; i++)
        {
            waypoints[i] = waypointParent.GetChild(i);
        }

        currentWaypointIndex = 0;
        isWaiting = false;

        basePosition = myRigidbody.position; // Ensure movement starts
    }

    //update every frame
    public override void UpdateState(BFFStateManager firefly)
    {
        if (!isWaiting) MoveToWaypoint(firefly);

        ApplyBounceEffect();
    }

    public override void OnCollisionEnter(BFFStateManager firefly)
    {
    }

    // Handles PARENT movement.
    private void MoveToWaypoint(BFFStateManager firefly)
    {
        if (waypoints == null || waypoints.Length == 0) return;

        Transform targetWaypoint = waypoints[currentWaypointIndex];
        Vector2 targetPosition = new Vector2(targetWaypoint.position.x, targetWaypoint.position.y);

        // Move towards the target position
        basePosition = Vector2.MoveTowards(basePosition, targetPosition, moveSpeed * Time.deltaTime);

        // Check if firefly reached the waypoint
        if (Vector2.Distance(basePosition, targetPosition) < 0.1f)
        {
            // The coroutine sets isWaiting before its first yield, so later frames start no second
            // wait while this one runs.
            firefly.StartCoroutine(WaitAtWaypoint());
        }
    }
    //To animate sprite
    private void ApplyBounceEffect()
    {
        // Apply an up-and-down bounce effect to the sprite
        float bounceOffset = Mathf.Sin(Time.time * bounceSpeed) * bounceHeight;

        Vector2 animatedPosition = new Vector2(basePosition.x, basePosition.y + bounceOffset);

        myRigidbody.MovePosition(animatedPosition);
    }

    // Wait at waypoint before moving to next one
    private System.Collections.IEnumerator WaitAtWaypoint()
    {
        isWaiting = true;
        yield return new WaitForSeconds(waitTime);

        if (loopWaypoints)
        {
            // With three waypoints, index 2 wraps to (2+1)%3 = 0, while the non-looping branch's
            // Min keeps index 2.
            currentWaypointIndex = (currentWaypointIndex + 1) % waypoints.Length;
        }
        else
        {
            currentWaypointIndex = Mathf.Min(currentWaypointIndex + 1, waypoints.Length - 1);
        }

        isWaiting = false;
    }
}
