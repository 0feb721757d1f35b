/*
 * Gives each subclass a static Instance that finds loaded objects of T through
 * Resources.FindObjectsOfTypeAll and caches the first one.
 */
using UnityEngine;


/// <summary>
/// Возвращает единичный экземпляр ScriptableObject
/// </summary>
public abstract class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!_instance)
            {
                T[] asset = Resources.FindObjectsOfTypeAll<T>();
                // If nothing of type T is loaded, the array is empty and this index throws.
                _instance = asset[0];
            }

            return _instance;
        }
    }
}
