/*
 * Snapshots the active scene's spawned food, gold and slime objects into UpdatedSceneData.json
 * under persistent data, which SceneSpawner reads the next time that scene loads. It reads the
 * existing file and builds a fresh entry from the SceneSpawner's children. It then replaces the
 * entry with the same scene name, or appends a new one, and writes the whole file back, so entries
 * for other scenes are kept.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class UpdatedSceneDataBuilder : MonoBehaviour
{
    private static string UpdatedScenesDataPath =>
     Path.Combine(Application.persistentDataPath, "UpdatedSceneData.json");

    public static void SaveCurrentSceneState()
    {
        string sceneName = SceneManager.GetActiveScene().name;

        UpdatedSceneData updatedData;

        if (File.Exists(UpdatedScenesDataPath))
        {
            string existingJson = File.ReadAllText(UpdatedScenesDataPath);
            try
            {
                updatedData = JsonUtility.FromJson<UpdatedSceneData>(existingJson);
            }
            catch (System.ArgumentException)
            {
                // Malformed text, such as a truncated file, is replaced like empty text below.
                updatedData = null;
            }

            // FromJson returns null for empty text, so that case starts a fresh list instead of
            // throwing.
            if (updatedData == null)
            {
                updatedData = new UpdatedSceneData();
                updatedData.scenes = new List<SceneDefinition>();
            }
        }
        else
        {
            updatedData = new UpdatedSceneData();
            updatedData.scenes = new List<SceneDefinition>();
        }

        var spawner = FindObjectOfType<SceneSpawner>();
        // Without a spawner nothing is written, and the existing file is left unchanged.
        if (spawner == null)
        {
            Debug.LogError("SceneSpawner not found in scene!");
            return;
        }

        SceneDefinition newSceneDef = new SceneDefinition
        {
            sceneName = sceneName,
            foodItems = new List<FoodSpawnData>(),
            goldItems = new List<GoldSpawnData>(),
            slimeEnemies = new List<SlimeSpawnData>()
        };

        // Build scene definition from active spawns
        foreach (Transform child in spawner.transform)
        {
            var food = child.GetComponent<HealItemsManager>();
            var gold = child.GetComponent<ScoreItemsManager>();
            var slime = child.GetComponent<SlimeManager>();

            var itemID = child.GetComponent<ItemID>();
            if (itemID == null) continue;

            // Each child is saved under one category only, checked in the order food, gold, slime.
            // A child with none of these components is dropped.
            if (food != null) {
                // isEaten and IsCollected come from whether the object is active, not from the
                // component flags. Items already destroyed are no longer children, so they are
                // absent from the new entry.
                newSceneDef.foodItems.Add(new FoodSpawnData {
                    itemID = itemID.ID,
                    spawnPosition = child.position,
                    isEaten = !food.gameObject.activeSelf
                });
            } else if (gold != null) {
                newSceneDef.goldItems.Add(new GoldSpawnData {
                    itemID = itemID.ID,
                    spawnPosition = child.position,
                    IsCollected = !gold.gameObject.activeSelf
                });
            } else if (slime != null) {
                newSceneDef.slimeEnemies.Add(new SlimeSpawnData {
                    itemID = itemID.ID,
                    spawnPosition = child.position,
                    slimeHealth = slime.Health
                });
            }
        }

        // Replace or add scene data
        int index = updatedData.scenes.FindIndex(s => s.sceneName == sceneName);
        if (index >= 0)
        {
            // Replacing the whole entry drops any object from the earlier snapshot of this scene
            // that is not a child now.
            updatedData.scenes[index] = newSceneDef;
        }
        else
        {
            updatedData.scenes.Add(newSceneDef);
        }

        // Save
        Directory.CreateDirectory(Path.GetDirectoryName(UpdatedScenesDataPath));
        string jsonString = JsonUtility.ToJson(updatedData, prettyPrint: true);
        // Each call overwrites the whole file.
        File.WriteAllText(UpdatedScenesDataPath, jsonString);

        Debug.Log($"Updated scene data saved for '{sceneName}'.");
    }
}
