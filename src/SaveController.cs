/*
 * Writes and reads two JSON save slots, a manual one and an autosave, each holding the scene name,
 * player and camera positions, two progress flags, and health, score and mana. A save gathers
 * these from the virtual camera, the Player-tagged object and the manager singletons, then calls
 * SaveSnapshot with true for the manual slot or false for the autosave. A load reads the file into
 * a pending field. If the saved scene differs from the active one, it fades out, loads that scene
 * and applies the data in the sceneLoaded handler; otherwise it applies the data at once. The
 * static menu methods require Awake to have set Instance.
 */
using System;
using System.Collections;
using System.IO;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// playerPosition is a Vector2, so z is dropped: a player at (3, 4, -1) is saved as (3, 4) and
/// restored at (3, 4, 0).
/// </summary>
[Serializable]
public class SaveData
{
    public Vector2 playerPosition;
    public string currentScene;
    public Vector3 cameraPosition;
    public bool cityBlocked;
    public bool pinIsFound;

    /// <summary>
    /// These three fields hold 0 when the matching manager had no instance at save time.
    /// </summary>
    public int savedHealth;
    public int savedScore;
    public int savedMana;
}

public class SaveController : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the first SaveController; later copies destroy their GameObject.
    /// </summary>
    public static SaveController Instance { get; private set; }
    /// <summary>
    /// This flag and ShouldAutoLoadOnStart are true only while the matching Prepare method is
    /// running its load call, and are reset to false right after it.
    /// </summary>
    public static bool ShouldLoadOnStart { get; private set; }
    public static bool ShouldAutoLoadOnStart { get; private set; }

    private string saveLocation;
    private string autoSaveLocation;
    /// <summary>
    /// May stay null; every use is null-checked, so saves and loads still run without item
    /// snapshots.
    /// </summary>
    private ItemSnapshotManager itemSnapshotManager;

    /// <summary>
    /// Manual-slot data read by LoadGame and held until it is applied, either at once or in
    /// OnSceneLoaded after a scene switch, then cleared.
    /// </summary>
    private SaveData pendingLoadData;
    /// <summary>
    /// Autosave counterpart of pendingLoadData, filled by LoadAutoSave and cleared in
    /// ApplyAutoSavedData.
    /// </summary>
    private SaveData autoPendingLoadData;
    /// <summary>
    /// Set only when a load has to switch scenes; it tells OnSceneLoaded that the next loaded scene
    /// should receive the pending data.
    /// </summary>
    private bool isLoadingSaveData = false;


    private void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;

        saveLocation = Path.Combine(Application.persistentDataPath, "MySaveData.json");
        autoSaveLocation = Path.Combine(Application.persistentDataPath, "AutoSaveData.json");

        // Looked up only here, so later scene loads do not refresh this reference.
        itemSnapshotManager = FindObjectOfType<ItemSnapshotManager>();
        if (itemSnapshotManager == null)
        {
            Debug.Log("ItemSnapshotManager not found in the scene!");
        }

    }


    /// <summary>
    /// Forces the fade image to opaque black and then starts FadeToClear, so the first scene
    /// appears by fading in from black. Exceptions are logged, not rethrown.
    /// </summary>
    private void Start()
    {
        try
        {
            if (UIFade.Instance != null)
            {
                UIFade.Instance.fadeScreen.color = new Color(0, 0, 0, 1);
            }


            saveLocation = Path.Combine(Application.persistentDataPath, "MySaveData.json");
            autoSaveLocation = Path.Combine(Application.persistentDataPath, "AutoSaveData.json");

            SceneManager.sceneLoaded += OnSceneLoaded;

            if (UIFade.Instance != null)
            {
                UIFade.Instance.FadeToClear();
            }
        }

        catch (Exception e)
        {
            Debug.LogError("SaveController initialization failed: " + e.Message);
        }
    }


    public static void CancelLoadFromMenu()
    {
        ShouldLoadOnStart = false;
    }

    /// <summary>
    /// LoadGame runs synchronously, so the flag is back to false before any scene switch it starts
    /// has completed.
    /// </summary>
    public static void PrepareLoadFromMenu()
    {
        ShouldLoadOnStart = true;

        // Immediately load the manual save
        Instance.LoadGame();

        ShouldLoadOnStart = false; // reset immediately after loading
    }

    public static void PrepareAutoLoadFromMenu()
    {
        ShouldAutoLoadOnStart = true;

        // Immediately load the autosave
        Instance.LoadAutoSave();

        ShouldAutoLoadOnStart = false; // reset after load
    }


    /// <summary>
    /// Rebuilds saveLocation if it is empty. If no virtual camera or Player-tagged object exists,
    /// it logs an error and writes nothing; otherwise it overwrites the manual file. Missing flag
    /// singletons save as false. Any exception, including a failed file write, is logged and
    /// swallowed, so callers get no failure signal.
    /// </summary>
    public void SaveGame()
    {
        try
        {
            if (string.IsNullOrEmpty(saveLocation))
            {
                saveLocation = Path.Combine(Application.persistentDataPath, "MySaveData.json");
            }

            CinemachineVirtualCamera cam = FindObjectOfType<CinemachineVirtualCamera>();
            GameObject player = GameObject.FindGameObjectWithTag("Player");

            if (cam == null || player == null)
            {
                Debug.LogError("Critical objects not found for saving!");
                return;
            }

            SaveData saveData = new SaveData
            {
                currentScene = SceneManager.GetActiveScene().name,
                cameraPosition = cam.transform.position,
                playerPosition = player.transform.position,
                cityBlocked = CharacterManager.Instance != null && CharacterManager.Instance.CityBlocked,
                pinIsFound = StateOfPinMenu.Instance != null && StateOfPinMenu.Instance.PinIsFound,

                savedHealth = HealthManager.Instance != null ? HealthManager.Instance.Health : 0,
                savedScore = ScoreManager.Instance != null ? ScoreManager.Instance.Score : 0,
                savedMana = ManaManager.Instance != null ? ManaManager.Instance.Mana : 0
            };

            // An exception here skips the item snapshot, so the snapshot is written only after the
            // JSON write succeeds.
            File.WriteAllText(saveLocation, JsonUtility.ToJson(saveData));
            Debug.Log("Game Saved Successfully!");

            if (itemSnapshotManager != null)
            {
                itemSnapshotManager.SaveSnapshot(true); // Save as "MySave"
            }
        }

        catch (Exception e)
        {
            Debug.LogError("Save failed: " + e.Message);
        }
    }


    /// <summary>
    /// Same capture and failure rules as SaveGame, written to the autosave path and paired with the
    /// autosave item snapshot.
    /// </summary>
    public void AutoSaveGame()
    {
        try
        {
            if (string.IsNullOrEmpty(autoSaveLocation))
            {
                autoSaveLocation = Path.Combine(Application.persistentDataPath, "AutoSaveData.json");
            }

            CinemachineVirtualCamera cam = FindObjectOfType<CinemachineVirtualCamera>();
            GameObject player = GameObject.FindGameObjectWithTag("Player");

            if (cam == null || player == null)
            {
                Debug.LogError("Critical objects not found for saving!");
                return;
            }

            SaveData saveData = new SaveData
            {
                currentScene = SceneManager.GetActiveScene().name,
                cameraPosition = cam.transform.position,
                playerPosition = player.transform.position,
                cityBlocked = CharacterManager.Instance != null && CharacterManager.Instance.CityBlocked,
                pinIsFound = StateOfPinMenu.Instance != null && StateOfPinMenu.Instance.PinIsFound,

                savedHealth = HealthManager.Instance != null ? HealthManager.Instance.Health : 0,
                savedScore = ScoreManager.Instance != null ? ScoreManager.Instance.Score : 0,
                savedMana = ManaManager.Instance != null ? ManaManager.Instance.Mana : 0
            };

            File.WriteAllText(autoSaveLocation, JsonUtility.ToJson(saveData));
            Debug.Log("Game Auto Saved Successfully!");

            if (itemSnapshotManager != null)
            {
                itemSnapshotManager.SaveSnapshot(false); // Save as "AutoSave"
            }
        }

        catch (Exception e)
        {
            Debug.LogError("Auto Save failed: " + e.Message);
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so while Time.timeScale is 0 the save waits until time
    /// resumes.
    /// </summary>
    private IEnumerator DelayedAutoSave(float delay = 1f)
    {
        yield return new WaitForSeconds(delay);
        AutoSaveGame();
    }

    /// <summary>
    /// The coroutine runs on this component, so destroying this object or deactivating its
    /// GameObject before the one-second delay ends means the save never happens.
    /// </summary>
    public void Autosave()
    {
        StartCoroutine(DelayedAutoSave());
    }


    /// <summary>
    /// Deletes whichever of five files under persistentDataPath exist, logging each deletion;
    /// missing files are skipped, and the final log says whether anything was deleted. Pending data
    /// and the static flags in memory are left unchanged.
    /// </summary>
    public void ResetSave()
    {
        // Define file paths you want to delete
        string[] savePaths = new string[]
        {
            Path.Combine(Application.persistentDataPath, "MySaveData.json"),
            Path.Combine(Application.persistentDataPath, "AutoSaveData.json"),
            Path.Combine(Application.persistentDataPath, "UpdatedSceneData.json"),
            Path.Combine(Application.persistentDataPath, "SceneSaveSnapshot.json"),
            Path.Combine(Application.persistentDataPath, "SceneAutoSaveSnapshot.json")
        };

        bool deletedAny = false;

        foreach (string path in savePaths)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
                Debug.Log("Deleted save file: " + Path.GetFileName(path));
                deletedAny = true;
            }
        }

        if (!deletedAny)
        {
            Debug.Log("No save files found to delete.");
        }
        else
        {
            Debug.Log("All save files reset except initial data.");
        }
    }


    /// <summary>
    /// Runs on every scene load, but pending data is applied only when a load set
    /// isLoadingSaveData. The manual slot wins when both pending fields hold data. The fade to
    /// clear runs whether or not data was applied.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (isLoadingSaveData)
        {
            if (pendingLoadData != null)
            {

                // Values are applied first, then the item snapshot, and the pending data is then
                // cleared so a later scene load cannot apply it again.
                ApplySaveData(pendingLoadData);
                itemSnapshotManager?.LoadSnapshot(true);
                pendingLoadData = null;
            }
            else if (autoPendingLoadData != null)
            {
                ApplyAutoSavedData();
            }
            // Cleared even if neither pending field held data, so only the first scene load after
            // the switch is treated as a save load.
            isLoadingSaveData = false;
        }

        UIFade.Instance?.FadeToClear();
    }

    /// <summary>
    /// Each target is optional: a missing player, camera or manager just skips that part, and a
    /// null argument returns at once. The camera is moved to the saved position and set to follow
    /// the found player again. Exceptions are logged, not rethrown.
    /// </summary>
    private void ApplySaveData(SaveData data)
    {
        if (data == null) return;

        try
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            CinemachineVirtualCamera cam = FindObjectOfType<CinemachineVirtualCamera>();

            if (player != null)
            {
                player.transform.position = data.playerPosition;
            }
            if (cam != null)
            {
                cam.transform.position = data.cameraPosition;
                if (player != null)
                    cam.Follow = player.transform;
            }


            if (HealthManager.Instance != null)
                HealthManager.Instance.Health = data.savedHealth;

            if (ScoreManager.Instance != null)
                ScoreManager.Instance.Score = data.savedScore;

            if (ManaManager.Instance != null)
                ManaManager.Instance.Mana = data.savedMana;


            if (CharacterManager.Instance != null)
            {
                CharacterManager.Instance.CityEntranceBlocked(data.cityBlocked);
            }
            if (StateOfPinMenu.Instance != null)
            {
                StateOfPinMenu.Instance.SetPinFound(data.pinIsFound);
            }

           
            if (UIFade.Instance != null)
            {
                UIFade.Instance.FadeToClear();
            }

             Debug.Log("Game Loaded Successfully!");
        }
        catch (Exception e)
        {
            Debug.LogError("ApplySaveData failed: " + e.Message);
        }
    }

    /// <summary>
    /// Applies and clears the manual pending data, then loads the manual item snapshot.
    /// </summary>
    private void ApplyMySavedData()
    {
        ApplySaveData(pendingLoadData);

        pendingLoadData = null;

        itemSnapshotManager?.LoadSnapshot(true);
    }

    /// <summary>
    /// Prefers data already read into autoPendingLoadData. Otherwise it reads the autosave file
    /// directly.
    /// </summary>
    private void ApplyAutoSavedData()
    {
        try
        {
            if (autoPendingLoadData != null)
            {
                ApplySaveData(autoPendingLoadData);
                autoPendingLoadData = null;
            }

            else if (File.Exists(autoSaveLocation))
            {
                // This fallback read runs only when nothing is pending; JSON that fails to parse
                // throws into the catch below.
                string json = File.ReadAllText(autoSaveLocation);
                SaveData autoData = JsonUtility.FromJson<SaveData>(json);

                ApplySaveData(autoData);
            }

            else
            {
                Debug.LogWarning("No auto-save data found.");
            }

            // Runs after every branch, so the autosave item snapshot is loaded even when no
            // autosave data was found.
            itemSnapshotManager?.LoadSnapshot(false);

        }
        catch (Exception e)
        {
            Debug.LogError("ApplyAutoSavedData failed: " + e.Message);
        }
    }

    /// <summary>
    /// Only logs a warning when the manual file is missing. The item snapshot is loaded before the
    /// JSON is read, and on the same-scene path ApplyMySavedData loads it again. Example: a save
    /// made in scene A, loaded while scene B is active, sets isLoadingSaveData and fades out before
    /// loading A, and OnSceneLoaded then applies the values.
    /// </summary>
    public void LoadGame()
    {
        if (File.Exists(saveLocation))
        {
            itemSnapshotManager?.LoadSnapshot(true);

            string json = File.ReadAllText(saveLocation);
            // LoadGame has no try block, so unreadable JSON here throws to the caller.
            pendingLoadData = JsonUtility.FromJson<SaveData>(json);

            if (SceneManager.GetActiveScene().name != pendingLoadData.currentScene)
            {
                isLoadingSaveData = true;
                StartCoroutine(LoadSceneWithFade(pendingLoadData.currentScene));
            }
            else
            {
                ApplyMySavedData();
                pendingLoadData = null;
            }
        }
        else
        {
            Debug.LogWarning("No manual save data found.");

        }
    }


    /// <summary>
    /// Same flow as LoadGame, but it uses the autosave file, autoPendingLoadData and the autosave
    /// item snapshot.
    /// </summary>
    public void LoadAutoSave()
    {
        if (File.Exists(autoSaveLocation))
        {
            // Loaded here and again inside ApplyAutoSavedData.
            itemSnapshotManager?.LoadSnapshot(false);

            string json = File.ReadAllText(autoSaveLocation);
            autoPendingLoadData = JsonUtility.FromJson<SaveData>(json);

            // On a scene change OnSceneLoaded calls ApplyAutoSavedData after the switch; otherwise
            // it runs immediately.
            if (SceneManager.GetActiveScene().name != autoPendingLoadData.currentScene)
            {
                isLoadingSaveData = true;
                StartCoroutine(LoadSceneWithFade(autoPendingLoadData.currentScene));
            }
            else
            {
                ApplyAutoSavedData();
                autoPendingLoadData = null;
            }
        }
        else
        {
            Debug.LogWarning("No autosave data found.");
        }
    }

    /// <summary>
    /// Removes the handler so the static sceneLoaded event does not call into a destroyed
    /// controller.
    /// </summary>
    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Requires UIFade.Instance. It waits until the fade image is fully opaque, then loads the
    /// scene by name, which must be in the build settings.
    /// </summary>
    private IEnumerator LoadSceneWithFade(string sceneName)
    {
        // Wait for fade to complete
        yield return UIFade.Instance.FadeAndWait(1f);

        // Now actually load the scene
        SceneManager.LoadScene(sceneName);
    }

}
