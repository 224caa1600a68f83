/*
 * Builds object IDs from scene name and x, y position, for example Yard_3_1; z is ignored.
 */
using UnityEngine;

public static class GlobalHelper
{
    public static string IDGenerator(GameObject obj)
    {
        return $"{obj.scene.name}_{obj.transform.position.x}_{obj.transform.position.y}";
    }
}
