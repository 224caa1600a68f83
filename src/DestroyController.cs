using UnityEngine;

public class DestroyController : MonoBehaviour
{
    CharacterManager characterManager;

    // Start is called before the first frame update
    void Start()
    {
        characterManager = FindAnyObjectByType<CharacterManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so this object is destroyed on the first frame after isDead becomes
        // true.
        if(characterManager.isDead)
        {
            Destroy(gameObject);
        }
    }
}
