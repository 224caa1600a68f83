/*
 * Moves a projectile in a set direction, then plays a crash effect and removes it once it touches
 * any trigger. Start and every Update apply the stored direction times bulletSpeed as the
 * rigidbody velocity. OnTriggerEnter2D clears the direction and runs WaitForCrash, which hides the
 * sprite, plays the effect and sound, and destroys the object.
 */
using System.Collections;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField] private float bulletSpeed = 20f;
    [SerializeField] private ParticleSystem crashEffect;
    private Rigidbody2D myRigidbody;
    private Vector2 bulletDirection;

    public Animator myAnimator; // Reference to the Animator

    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        if (bulletDirection != Vector2.zero)
        {
            myRigidbody.velocity = bulletDirection * bulletSpeed;
        }
    }

    void Update()
    {
        if (bulletDirection != Vector2.zero)
        {
            myRigidbody.velocity = bulletDirection * bulletSpeed;
        }
    }

    public void SetDirection(Vector2 direction)
    {
        // Normalizing makes the speed equal bulletSpeed for any input length; for example (3,4)
        // becomes (0.6,0.8), giving velocity (12,16) at the default 20.
        bulletDirection = direction.normalized;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Zeroing the direction first stops Update from restoring the velocity that WaitForCrash
        // clears.
        bulletDirection = Vector2.zero;
        StartCoroutine(WaitForCrash());
    }

    private IEnumerator WaitForCrash()
    {
        myRigidbody.velocity = Vector2.zero;

        GetComponent<SpriteRenderer>().enabled = false;

        crashEffect.Play();
        SoundEffectManager.Play("Crash");

        // The object is kept until the particle effect has stopped playing.
        while (crashEffect.isPlaying)
        {
            yield return null;
        }

        Destroy(gameObject);
    }

}
