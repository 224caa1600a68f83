/*
 * Persistent singleton that respawns food, gold and slime objects as its own children each time a
 * scene loads. On each load it destroys the previous children. It then spawns from that scene's
 * entry in UpdatedSceneData.json under persistent data if one exists, and otherwise from the
 * initial data read once from Resources. Every spawned object gets its ItemID from the data and is
 * registered with SaveRegistry, and slimes also get their stored health. UpdatedSceneDataBuilder
 * later reads these same children back to write the updated file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneSpawner : MonoBehaviour {
    private static SceneSpawner instance;
    private InitialSceneData allSceneData;
    public GameObject foodPrefab;
    public GameObject goldPrefab;
    public GameObject slimePrefab;
    private void Awake() {
        // The first instance survives scene loads and owns the sceneLoaded subscription. Any later
        // copy destroys itself, so spawning happens once per load.
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
            LoadAllSceneData();
            SceneManager.sceneLoaded += OnSceneLoaded;
        } else {
            Destroy(gameObject);
        }
    }
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        // Destroy is deferred, so the old children still exist for the rest of this frame
        // alongside the new spawns.
        ClearPreviousSpawns();
        string sceneName = scene.name;
        // Check for updated save
        string savePath = System.IO.Path.Combine(Application.persistentDataPath, "UpdatedSceneData.json");
        if (System.IO.File.Exists(savePath)) {
            string updatedJson = System.IO.File.ReadAllText(savePath);
            var updatedData = JsonUtility.FromJson<UpdatedSceneData>(updatedJson);
            // A scene with an updated entry uses only that entry. The Resources data is skipped
            // for it even if the updated lists are empty.
            var updatedScene = updatedData.scenes.FirstOrDefault(s => s.sceneName == sceneName);
            if (updatedScene != null) {
                SpawnObjectsForScene(updatedScene);
                Debug.Log($"Spawned updated objects for scene '{sceneName}'.");
                return;
            }
        }
        // Fallback: load from Resources
        var sceneDef = allSceneData.scenes.FirstOrDefault(s => s.sceneName == sceneName);
        if (sceneDef != null) {
            SpawnObjectsForScene(sceneDef);
            Debug.Log($"Spawned initial objects for scene '{sceneName}'.");
        } else {
            Debug.Log($"No data found for scene '{sceneName}'");
        }
    }
    private void OnDestroy() {
        ClearPreviousSpawns();
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
    private void ClearPreviousSpawns() {
        foreach (Transform child in transform) {
            Destroy(child.gameObject);
        }
    }
    private void SpawnObjectsForScene(SceneDefinition sceneDef) {
        foreach (var fd in sceneDef.foodItems) {
            GameObject go = Instantiate(foodPrefab,
                                         fd.spawnPosition,
                                         Quaternion.identity,
                                         transform);
            var id = go.GetComponent<ItemID>();
            if (id != null)
                id.SetID(fd.itemID);
            var healMgr = go.GetComponent<HealItemsManager>();
            if (healMgr != null) {
                SaveRegistry.RegisterItem(healMgr);
            }
        }
        foreach (var gd in sceneDef.goldItems) {
            GameObject go = Instantiate(goldPrefab,
                                         gd.spawnPosition,
                                         Quaternion.identity,
                                         transform);
            var id = go.GetComponent<ItemID>();
            if (id != null)
                id.SetID(gd.itemID);
            var scoreMgr = go.GetComponent<ScoreItemsManager>();
            if (scoreMgr != null) {
                SaveRegistry.RegisterItem(scoreMgr);
            }
        }
        foreach (var sd in sceneDef.slimeEnemies) {
            GameObject go = Instantiate(slimePrefab,
                                         sd.spawnPosition,
                                         Quaternion.identity,
                                         transform);
            var id = go.GetComponent<ItemID>();
            if (id != null)
                id.SetID(sd.itemID);
            var slimeMgr = go.GetComponent<SlimeManager>();
            if (slimeMgr != null) {
                // Health is applied before UpdateHealthValue. The same value is also recorded in
                // SaveRegistry under the slime's item ID.
                slimeMgr.Health = sd.slimeHealth;
                slimeMgr.UpdateHealthValue();
                SaveRegistry.RegisterItem(slimeMgr);
                SaveRegistry.RegisterSlimeHealth(sd.itemID, sd.slimeHealth);
                
            }
        }
    }
    private void LoadAllSceneData() {
        string path = "Data/AllScenes_InitialSceneData";
        var jsonFile = Resources.Load<TextAsset>(path);
        if (jsonFile == null) {
            Debug.LogError($"Initial scene data file 'AllScenes_InitialSceneData.json' not found in Resources/Data/");
            // If the Resources file is missing, the scene list stays empty. Every scene then logs
            // that no data was found unless it has an updated entry.
            allSceneData = new InitialSceneData { scenes = new List<SceneDefinition>() };
            return;
        }
        allSceneData = JsonUtility.FromJson<InitialSceneData>(jsonFile.text);
    }
}
