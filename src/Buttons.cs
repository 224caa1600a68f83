/*
 * Drives the main menu: it chooses which buttons show from whether save files exist, and handles
 * the actions that start, continue, reset or leave a game. Start builds the manual-save and
 * auto-save paths under Application.persistentDataPath and finds the SaveController that the other
 * methods use. The continue handlers read a file, parse it with JsonUtility into SaveData, set a
 * SaveController load flag and load the scene named in it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{

    [Header("Button References")]
    [SerializeField] public GameObject startButton;
    [SerializeField] public GameObject loadButton;
    [SerializeField] public GameObject resetButton;
    [SerializeField] public GameObject resetPopUp;
    [SerializeField] public GameObject loadPopUp;
    private SaveController saveController;

    private string autoSaveLocation;
    private string saveLocation;

    void Start()
    {
        saveLocation = Path.Combine(Application.persistentDataPath, "MySaveData.json");
        autoSaveLocation = Path.Combine(Application.persistentDataPath, "AutoSaveData.json");
        saveController = FindObjectOfType<SaveController>();

        UpdateButtonVisibility();
    }

    /// <summary>
    /// A missing reference only logs a warning, so the remaining buttons are still updated.
    /// </summary>
    void UpdateButtonVisibility()
    {
        bool hasSaveFile = File.Exists(saveLocation);
        bool hasAutoSaveFile = File.Exists(autoSaveLocation);
        // For example, with only AutoSaveData.json present, hasAnySave is true: Start hides, and
        // Continue and Reset show.
        bool hasAnySave = hasSaveFile || hasAutoSaveFile;

        if (startButton != null)
        {
            startButton.SetActive(!hasAnySave);
        }
        else
        {
            Debug.LogWarning("Start Button is not assigned.");
        }

        if (loadButton != null)
        {
            loadButton.SetActive(hasAnySave);
        }
        else
        {
            Debug.LogWarning("Continue Button is not assigned.");
        }

        if (resetButton != null)
        {
            resetButton.SetActive(hasAnySave);
        }
        else
        {
            Debug.LogWarning("Reset Button is not assigned.");
        }
    }

    public void NewGame()
    {
        // Only the manual save file is deleted here; the auto-save file is not touched by this
        // method.
        saveController.ResetSave();

        if (File.Exists(saveLocation))    
            File.Delete(saveLocation);

        SaveController.CancelLoadFromMenu(); SceneManager.LoadScene("CutsceneOne");
    }

    public void MySaveGame()
    {
        if (File.Exists(saveLocation))
        {
            string json = File.ReadAllText(saveLocation);
            // JsonUtility returns null on empty text, which counts as a missing scene name.
            SaveData data = JsonUtility.FromJson<SaveData>(json);

            if (data != null && !string.IsNullOrEmpty(data.currentScene))
            {
                // The flag is set before LoadScene so it is already in place when the saved scene
                // starts.
                SaveController.PrepareLoadFromMenu();
                SceneManager.LoadScene(data.currentScene);
            }
            else
            {
                Debug.LogError("Saved scene name is missing!");
            }
        }
        else
        {
            Debug.LogWarning("No save file to continue!");
            // A missing file means the buttons were out of date, so visibility is recomputed and
            // Continue may hide.
            UpdateButtonVisibility();
        }
    }

    public void AutoSaveGame()
    {

        if (File.Exists(autoSaveLocation))
        {
            string json = File.ReadAllText(autoSaveLocation);
            SaveData data = JsonUtility.FromJson<SaveData>(json);

            if (data != null && !string.IsNullOrEmpty(data.currentScene))
            {
                SaveController.PrepareAutoLoadFromMenu();
                SceneManager.LoadScene(data.currentScene);
            }
            else
            {
                Debug.LogError("Auto save scene name is missing!");
            }
        }
        else
        {
            Debug.LogWarning("No auto save file to continue!");
            UpdateButtonVisibility();
        }
    }

    /// <summary>
    /// Visibility is refreshed after the save files are deleted, so the menu shows Start again.
    /// </summary>
    public void ResetGame()
    {
        // If AutoSaveData.json remains after this, hasAnySave stays true and Continue and Reset
        // stay visible.
        saveController.ResetSave();
        if (File.Exists(saveLocation))
        {
            File.Delete(saveLocation);
            Debug.Log("Save data reset!");
        }
        UpdateButtonVisibility();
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
    /// <summary>
    /// These four methods only show or hide the reset and load panels and touch no save data.
    /// </summary>
    public void ResetPopUp()
    {
        resetPopUp.SetActive(true);
    }

    public void ResetHide()
    {
        resetPopUp.SetActive(false);
    }

    public void LoadPopUp()
    {
        loadPopUp.SetActive(true);
    }

    public void LoadHide()
    {
        loadPopUp.SetActive(false);
    }
}
