/*
 * Shows an item-pickup popup and triggers an autosave each time a scene whose name equals
 * targetSceneName finishes loading. The sceneLoaded handler is added in OnEnable and removed in
 * OnDisable, so a disabled component does not react to loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class AutoSave : MonoBehaviour
{
    SaveController saveController;
    public string targetSceneName = "Yard"; // The scene that triggers the autosave
    [SerializeField] private Sprite iconImage;
    public string Name;
    
 

    void Awake()
    {
        saveController = FindObjectOfType<SaveController>();
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == targetSceneName)
        {
            PickUp();
            // saveController is looked up only once in Awake, so if no SaveController existed at
            // that point this call throws.
            saveController.Autosave();

        }
    }
    public virtual void PickUp()
    {
        if (ItemPickUpUIController.Instance != null)
        {
            ItemPickUpUIController.Instance.ShowItemPickup(Name, iconImage);
        }
    }
}
