using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// When the player's trigger enters, fires onManaIncrease once and then removes the object.
/// </summary>
public class ManaItemsManager : MonoBehaviour
{
    public UnityEvent onManaIncrease;
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders tagged "Player" count; other objects pass through without effect.
        if (collision.CompareTag("Player"))
        {            
            // Disparar el evento
            onManaIncrease?.Invoke();

            // Eliminar el objeto
            Destroy(gameObject);
        }
    }

}
