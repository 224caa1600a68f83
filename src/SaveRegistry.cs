/*
 * Holds app-wide static lookups of heal items, score items and slimes keyed by their ItemID
 * string, plus a separate id-to-health table for slimes. Registering reads ID, which creates a
 * GUID when none is set, so an object has an ID by the time it is stored.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SaveRegistry
{
    // Unified via ItemID
    static readonly Dictionary<string, HealItemsManager> _healItems = new();
    static readonly Dictionary<string, ScoreItemsManager> _scoreItems = new();
    static readonly Dictionary<string, SlimeManager> _slimeStates = new();
    private static Dictionary<string, int> slimeHealthRecords = new Dictionary<string, int>();

    public static void RegisterSlimeHealth(string id, int health)
    {
        // If the dictionary already has an entry for this id, overwrite it.
        // Otherwise add a new entry.
        if (slimeHealthRecords.ContainsKey(id))
        {
            // A repeated id overwrites, so the most recently registered health wins.
            slimeHealthRecords[id] = health;
        }
        else
        {
            slimeHealthRecords.Add(id, health);
        }
    }
    /// <summary>
    /// Returns 0 for an unknown id, so callers cannot tell a missing record from a stored 0;
    /// SlimeManager only applies values above 0.
    /// </summary>
    public static int GetSlimeHealth(string id)
    {
        // Attempt to get the stored health
        if (slimeHealthRecords.TryGetValue(id, out int health))
        {
            return health;
        }

        // Return 0 if not found
        return 0;
    }


    // === Heal Items ===
    public static void RegisterItem(HealItemsManager item) =>
        _healItems[item.GetComponent<ItemID>().ID] = item;

    public static void UnregisterItem(HealItemsManager item) =>
        _healItems.Remove(item.GetComponent<ItemID>().ID);

    /// <summary>
    /// Returns the dictionary's live Values view, not a copy; registering or unregistering while a
    /// caller iterates it makes the enumerator throw.
    /// </summary>
    public static IEnumerable<HealItemsManager> GetAllHealItems() =>
        _healItems.Values;

    // === Score Items ===
    public static void RegisterItem(ScoreItemsManager item) =>
        _scoreItems[item.GetComponent<ItemID>().ID] = item;

    public static void UnregisterItem(ScoreItemsManager item) =>
        _scoreItems.Remove(item.GetComponent<ItemID>().ID);

    public static IEnumerable<ScoreItemsManager> GetAllScoreItems() =>
        _scoreItems.Values;

    // === Slime States ===
    public static void RegisterItem(SlimeManager slime) =>
        _slimeStates[slime.GetComponent<ItemID>().ID] = slime;

    public static void UnregisterItem(SlimeManager slime) =>
        _slimeStates.Remove(slime.GetComponent<ItemID>().ID);

    public static IEnumerable<SlimeManager> GetAllSlimeStates() =>
        _slimeStates.Values;
}
