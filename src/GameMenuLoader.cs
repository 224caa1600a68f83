/*
 * Loads the "Game Menu" scene once after canLoad is set, keeping a single instance that resets its
 * flags whenever a non-menu scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenuLoader : MonoBehaviour
{
    public static GameMenuLoader Instance { get; private set; }

    public bool canLoad = false;

    private bool hasLoadedMenu = false;

    void Awake()
    {
        // Duplicates destroy themselves before subscribing, so only one handler runs.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void Update()
    {
        if (canLoad && !hasLoadedMenu)
        {
            // Set first so later frames don't load again.
            hasLoadedMenu = true;

            if (SceneManager.GetActiveScene().name != "Game Menu")
            {
                Debug.Log("Character is dead, loading menu!");
                SceneManager.LoadScene("Game Menu");
            }
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Rearms loading after any non-menu scene loads.
        if (scene.name != "Game Menu")
        {
            hasLoadedMenu = false;
            canLoad = false;
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            // Only the instance that subscribed unsubscribes.
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }

    public void ResetLoadFlags()
    {
        canLoad = false;
        hasLoadedMenu = false;
    }
}
