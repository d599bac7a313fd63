/*
 * A generic lazy singleton for components. Instance returns the cached component, or else the
 * first one found in the scene, or else a new GameObject named after the type that carries one.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Component
{
    /// <summary>
    /// Each closed generic type has its own static field, so every T keeps its own instance.
    /// </summary>
    protected static T _singleton;

    public static T Instance
    {
        get
        {
            if (!InstanceExists())
            {
                var instance = FindObjectOfType<T>();
                if (instance == null)
                    instance = CreateInstance();

                _singleton = instance;
            }

            // returns the singleton
            return _singleton;
        }
        // Lets a component register itself directly or clear the cache.
        set { _singleton = value; }
    }

    public static T CreateInstance()
    {
        return
            new GameObject("---- " + typeof(T).Name + " ----", typeof(T))
                .GetComponent<T>();
    }

    private static bool InstanceExists()
    {
        // Unity's overloaded != treats a destroyed object as null, so a destroyed instance is
        // looked up or created again.
        return _singleton != null;
    }
}
