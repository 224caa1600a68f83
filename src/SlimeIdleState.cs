using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Slime idle state that roams between waypoints.
/// </summary>
public class SlimeIdleState : SlimeBaseState
{
    private SlimeManager slimeManager;
    private Transform[] waypoints;
    private int currentWaypointIndex;
    private float moveSpeed = 0.9f;
    private float waitTime = 2f;
    private bool loopWaypoints = true;

    private bool isWaiting;
    private Animator myAnimator;
    private Rigidbody2D myRigidbody;
    private Vector2 moveDirection;

    public SlimeIdleState(Animator animator, Rigidbody2D rb, SlimeManager slimeCharacter)
    {
        slimeManager = slimeCharacter;
        myAnimator = animator;
        myRigidbody = rb;
    }

    public override void EnterState(SlimeStateManager slime)
    {
        // Forces the idle clip at once instead of waiting for an animator transition.
        myAnimator.Play("SIdle");

        myAnimator.SetBool("isChasing", false);
        Debug.Log("Slime is roaming.");

        // Pull waypoints dynamically from the scene
        waypoints = GameObject.FindGameObjectsWithTag("Waypoint")
            .Where(go => go != null && go.activeInHierarchy)
            .Select(go => go.transform)
            .ToArray();

        // All slimes share every active object tagged "Waypoint". With none found, the slime stays
        // put but still checks for death and chase each frame.
        if (waypoints.Length == 0)
        {
            Debug.LogError("No waypoints found.");
        }

        currentWaypointIndex = 0;
        isWaiting = false;
    }

    //update every frame

    public override void UpdateState(SlimeStateManager slime)
    {
        //Check if slime is dead
        if (slimeManager.isDead)
        {
            //Switch state to dead
            Debug.Log("Switching states to dead!");
            // Death is checked before chase, so a dead slime never goes back to chasing.
            slime.SwitchState(slime.DeadState);
            // Returning stops the old state from moving the body after it hands over.
            return;
        }
        //Check if slime can chase
        else if (slimeManager.canChase)
        {
            slime.SwitchState(slime.ChaseState);
            return;
        }

        // Waypoints missing? Exit early
        if (waypoints == null || waypoints.Length == 0)
        {
            return;
        }
        
        // Otherwise, keep idling and roaming
        if (!isWaiting) MoveToWaypoint(slime);
    }

    public override void OnCollisionEnter(SlimeStateManager slime)
    {
    }

    // Handles slime movement
    private void MoveToWaypoint(SlimeStateManager slime)
    {
        Vector2 targetPosition = waypoints[currentWaypointIndex].position;
        Vector2 currentPosition = myRigidbody.position;

        moveDirection = (targetPosition - currentPosition).normalized; // Get movement direction

        // Update animator only while moving
        if (moveDirection != Vector2.zero)
        {
            // Skipping the zero vector keeps the last facing while the slime sits on a waypoint.
            myAnimator.SetFloat("InputX", moveDirection.x);
            myAnimator.SetFloat("InputY", moveDirection.y);
        }

        // Move slime towards waypoint
        myRigidbody.MovePosition(Vector2.MoveTowards(currentPosition, targetPosition, moveSpeed * Time.fixedDeltaTime));

        // Check if slime reached the waypoint
        if (Vector2.Distance(currentPosition, targetPosition) < 0.1f)
        {
            // The coroutine sets isWaiting before yielding, so movement pauses and only one wait
            // starts per arrival.
            slime.StartCoroutine(WaitAtWaypoint());
        }
    }

    // Wait at waypoint before moving to next one
    private IEnumerator WaitAtWaypoint()
    {
        isWaiting = true;
        yield return new WaitForSeconds(waitTime);

        if (loopWaypoints)
        {
            // With four waypoints, index 3 wraps to 0. Without looping it stays on 3.
            currentWaypointIndex = (currentWaypointIndex + 1) % waypoints.Length;
        }
        else
        {
            currentWaypointIndex = Mathf.Min(currentWaypointIndex + 1, waypoints.Length - 1);
        }

        isWaiting = false;
    }
}
