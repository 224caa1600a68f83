/*
 * Ends a slime. Entering the state marks it dead, switches the animator to death, disables its
 * collider and stops its body, then runs a coroutine on the state manager that waits, fades the
 * sprite and destroys the GameObject. UpdateState does nothing, so the slime stays here until
 * destroyed.
 */
using UnityEngine;

/// <summary>
/// Slime dead state
/// </summary>
public class SlimeDeadState : SlimeBaseState
{
    private SlimeManager slimeManager;
    private Animator myAnimator;
    private Vector2 _moveDirection;
    private Collider2D myCollider;
    private SpriteRenderer mySpriteRenderer;

    public SlimeDeadState(Animator animator, SlimeManager slimeCharacter)
    {
        myAnimator = animator;
        slimeManager = slimeCharacter;
    }

    public override void EnterState(SlimeStateManager slime)
    {
        Debug.Log("Slime is dead");

        slimeManager.isDead = true;
        // Components are read from the state manager's GameObject, so they must sit on the same
        // object as SlimeStateManager.
        myCollider = slime.GetComponent<Collider2D>();
        mySpriteRenderer = slime.GetComponent<SpriteRenderer>();
        Rigidbody2D myRigidbody = slime.GetComponent<Rigidbody2D>();

        //Set Dead animation to true
        myAnimator.SetBool("isDead", true);
        myAnimator.SetBool("isChasing", false);
        // With the collider off, this object gets no further trigger or collision callbacks.
        myCollider.enabled = false; // Disable collider when the slime is dead
        myRigidbody.velocity = Vector2.zero; // Stop movement

        slime.StartCoroutine(FadeAndDestroy(slime.gameObject)); // Start fading coroutine
    }

    public override void UpdateState(SlimeStateManager slime)
    {
    }

    public override void OnCollisionEnter(SlimeStateManager slime)
    {
    }

    System.Collections.IEnumerator FadeAndDestroy(GameObject slimeObject)
    {
        yield return new WaitForSeconds(4f);
        
        // Gradually fade the sprite out over a short duration
        if (mySpriteRenderer != null)
        {
            float duration = 1.5f; // fade duration in seconds
            float elapsed = 0f;
            Color originalColor = mySpriteRenderer.color;

            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                // Lerp clamps its factor, so alpha falls from 1 to 0 over 1.5 s (0.5 at 0.75 s),
                // and a last frame past the end still gives 0; the fade starts opaque whatever the
                // original alpha.
                float alpha = Mathf.Lerp(1f, 0f, elapsed / duration);
                mySpriteRenderer.color = new Color(originalColor.r, originalColor.g, originalColor.b, alpha);
                yield return null;
            }
        }

        Object.Destroy(slimeObject);
    }
}
