using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Initial scene data for all scenes in the game, including food items, gold items, and slime enemies.
/// </summary>
[System.Serializable]
public class InitialSceneData
{
    /// <summary>
    /// JsonUtility writes public fields of [Serializable] classes by name, so renaming a field
    /// stops existing JSON from filling it.
    /// </summary>
    public List<SceneDefinition> scenes;
}

/// <summary>
/// Same shape as InitialSceneData, so JSON written for one parses as the other.
/// </summary>
[System.Serializable]
public class UpdatedSceneData
{
    public List<SceneDefinition> scenes;
}

[System.Serializable]
public class SceneDefinition
{
    public string sceneName;
    public List<FoodSpawnData> foodItems;
    public List<GoldSpawnData> goldItems;
    public List<SlimeSpawnData> slimeEnemies;
}

//II. Food Item Data
[System.Serializable]
public class FoodSpawnData
{
    public string itemID;            // e.g. "food-1"
    public Vector3 spawnPosition;      // Where it should spawn if not eaten
    /// <summary>
    /// Each item type has its own flag: food uses isEaten, gold uses IsCollected.
    /// </summary>
    public bool isEaten;               // Track removal after consumption
}

//III. Gold Item Data
[System.Serializable]
public class GoldSpawnData
{
    public string itemID;            // e.g. "gold"
    public Vector3 spawnPosition;
    public bool IsCollected;
}

//IV. Slime Enemy Data
[System.Serializable]
public class SlimeSpawnData
{
    public string itemID;            // e.g. "Slime_1"
    public Vector3 spawnPosition;

    // If you want to override stats for each slime, e.g. initial health so you don't have to
    // hardcode it in SlimeManager
    public int slimeHealth;
}
/// <summary>
/// AllScenesDataPath resolves under Application.dataPath, which is the project's Assets folder in
/// the editor.
/// </summary>
public class InitialSceneDataBuilder : MonoBehaviour
{
    // Just the final JSON file (cumulative).
    static string AllScenesDataPath => Path.Combine(Application.dataPath, "Resources/Data/AllScenes_InitialSceneData.json");
}
