using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button target that jumps straight to the "Bedroom" scene, skipping the intro.
/// </summary>
public class Skip : MonoBehaviour
{
    public void SkipScene()
    {
        // Load the next scene
        SceneManager.LoadScene("Bedroom");
    }
}
