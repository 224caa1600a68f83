using System.IO;
using UnityEngine;

/// <summary>
/// Built for testing purposes in group project, we found that saving our data to a gitbranch to get each team member up-to-date in
/// progress was the best way to test our game. This script snapshots the UpdatedSceneData.json file to a fixed file in the persistentDataPath.
/// </summary>
public class ItemSnapshotManager : MonoBehaviour
{
    // Paths
    private string updatedScenesPath => Path.Combine(Application.persistentDataPath, "UpdatedSceneData.json");

    // A fixed snapshot path for the "Snapshot Load" button
    private string manualSnapshotPath => Path.Combine(Application.persistentDataPath, "SceneSaveSnapshot.json");
    
    // A distinct file for "Auto Snapshot":
    private string autoSnapshotPath => Path.Combine(Application.persistentDataPath, "SceneAutoSaveSnapshot.json");

    private UpdatedSceneData LoadUpdatedSceneData()
    {
        // If UpdatedSceneData.json doesn't exist => no data
        if (!File.Exists(updatedScenesPath))
        {
            Debug.LogWarning("UpdatedSceneData.json does not exist, returning empty data.");
            // A missing working file yields an empty scene list, so a snapshot is still written.
            return new UpdatedSceneData { scenes = new System.Collections.Generic.List<SceneDefinition>() };
        }

        // Otherwise parse it
        string json = File.ReadAllText(updatedScenesPath);
        return JsonUtility.FromJson<UpdatedSceneData>(json);
    }

    /// <summary>
    /// Overwrites UpdatedSceneData.json with the given data.
    /// </summary>
    private void SaveUpdatedSceneData(UpdatedSceneData data)
    {
        // Pretty-printed, and the whole file is replaced rather than merged.
        string json = JsonUtility.ToJson(data, true);
        File.WriteAllText(updatedScenesPath, json);
    }

    /// <summary>
    /// Copies what is on disk, not in-memory scene state. Manual and auto snapshots use separate
    /// files, so neither overwrites the other.
    /// </summary>
    public void SaveSnapshot(bool isManualSave)
    {
        // Load the current state from UpdatedSceneData.json
        UpdatedSceneData dataToSave = LoadUpdatedSceneData();

        // Choose which file path based on manual or auto
        string chosenPath = isManualSave ? manualSnapshotPath : autoSnapshotPath;

        // Serialize to JSON
        string json = JsonUtility.ToJson(dataToSave, true);

        // Write to the designated file
        File.WriteAllText(chosenPath, json);

        Debug.Log(
            $"Snapshot saved to {(isManualSave ? "manual" : "auto")} snapshot: {chosenPath}"
        );
    }

    public void LoadSnapshot(bool isManualLoad)
    {
        // Choose which file path
        string chosenPath = isManualLoad ? manualSnapshotPath : autoSnapshotPath;

        if (!File.Exists(chosenPath))
        {
            Debug.LogWarning($"Snapshot file does not exist: {chosenPath}");
            return;
        }

        // Deserialize
        string json = File.ReadAllText(chosenPath);
        UpdatedSceneData dataFromFile = JsonUtility.FromJson<UpdatedSceneData>(json);
        // Only a null result is rejected. A parsed object with missing fields is still written
        // through.
        if (dataFromFile == null)
        {
            Debug.LogError("Failed to deserialize snapshot JSON");
            return;
        }

        // Overwrite UpdatedSceneData.json so the game loads the "old" data
        SaveUpdatedSceneData(dataFromFile);

        // Only the working file changes. Live scene objects are untouched until that file is
        // loaded again.
        Debug.Log(
            $"UpdatedSceneData.json overwritten from {(isManualLoad ? "manual" : "auto")} snapshot."
        );
    }
}
