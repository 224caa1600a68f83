using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    SaveController saveController;
    public GameObject menuCanvas;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up once; SaveGame relies on a SaveController being present when this Start runs.
        saveController = FindObjectOfType<SaveController>();

        // The menu starts hidden, and Escape then toggles it on and off.
        menuCanvas.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Use Esc key for Call Menu
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            menuCanvas.SetActive(!menuCanvas.activeSelf);
        }
    }

    public void Quit()
    {
        Debug.Log("Quitting Game...");
        Application.Quit();
    }

    public void MainMenu()
    {
        Debug.Log("Loading Main Menu...");
        SceneManager.LoadScene("Game Menu");
    }

    public void SaveGame()
    {
        saveController.SaveGame();
        SoundEffectManager.Play("Save");
    }
}
