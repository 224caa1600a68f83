/*
 * Bobs the object's Rigidbody2D up and down each frame around the y it had at Start, while x
 * follows the body; with floatHigh 0.2 and floatSpeed 2, y swings ±0.2 every π seconds.
 */
using UnityEngine;

public class FloatEffect : MonoBehaviour
{
    [SerializeField] private float floatHigh = 0.2f;
    [SerializeField] private float floatSpeed = 2.0f;

    private Rigidbody2D rb2D;
    private Vector2 moveDirection;

    private void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        moveDirection = rb2D.position;
    }
    private void Update()
    {
        // Apply an up-and-down bounce effect to the sprite
        float bounceOffset = moveDirection.y + Mathf.Sin(Time.time * floatSpeed) * floatHigh;

        rb2D.MovePosition(new Vector2(rb2D.position.x, bounceOffset));
    }
}
