using UnityEngine;

/// <summary>
/// Gives each item a unique ID, so it can be saved and loaded from the SaveController.
/// </summary>
[DisallowMultipleComponent]
public class ItemID : MonoBehaviour
{
    [SerializeField] private string _id;

    public string ID
    {
        get
        {
            // Reading ID before SetID fills in a GUID, after which SetID no longer changes it.
            if (string.IsNullOrEmpty(_id)) _id = System.Guid.NewGuid().ToString();
            return _id;
        }
    }
    public void SetID(string id)
    {
        if (string.IsNullOrEmpty(_id))   // keep earlier value if already set
            _id = id;
    }
    /// <summary>
    /// Reset runs in the editor and gives each newly added component its own GUID.
    /// </summary>
    void Reset() => _id = System.Guid.NewGuid().ToString();
}
