using UnityEngine;

/// <summary>
/// [BaseSingleton]
/// - Declares a public scrpt var which sets itself as Singleton in the Awake method.
/// 
/// [Singleton]
/// - Restricts instantiation of classes to only one instance.
/// 
/// - Singleton<T>
/// - Generic Singleton Class
/// - Set through inheritance: MonoBehaviour <-- Singleton<T> <-- Any scripts
/// - Any script which inherits from this script is restricted to being instantiated only once
///  e.g., Singleton<BaseSingleton>
/// 
/// - BaseSingleton
/// - This script pre-defines a static instance available to scripts that don't directly load this script
/// - Best method for loading a Singleton
/// - Does not require any more monobehavior methods outside of the main Singleton class
///  e.g., Class<BaseSingleton>
/// 
/// - Class Structure:
/// public class Script : Singleton<BaseSingleton> { }
/// 
/// To reference any script:
/// var normalVariable = Singleton<BaseSingleton>.(Base/Normal Script).(Variable/Method);
/// </summary>

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    //Initialization
    private static T instance;  //base reference to instance of Singleton<BaseSingleton> can be changed with T
    public static T Instance => instance;  //instance accessor that is available to any script which inherits from Singleton<T>
    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or the instance is never set.
    /// </summary>
    protected virtual void Awake()
    {
        //checking if the instance is not set or not the same then...
        if (instance != null && this.gameObject != null)
        {
            Destroy(gameObject);    //...then destroy the gameObject that has the Singleton script
        }
        else
        {
            instance = (T)this;     //...else it is set to this instance of the script that is attached to the gameObject
        }

        //if the parent == null then perform DontDestroyOnLoad what's already inside of it
        if (!gameObject.transform.parent)
        {
            // DontDestroyOnLoad works only on root objects, so a singleton with a parent is
            // unloaded with its scene.
            DontDestroyOnLoad(gameObject);
        }
    }
}
