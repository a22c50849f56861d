/*
 * Loads each asset from Resources once per path and caches the result, including a null for a
 * missing path, then returns a fresh instantiated copy on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class Prefab
{
    private static Dictionary<string, Object> loadedPrefabs = new Dictionary<string, Object>();

    public static T create<T>(string path) where T:Object
    {
        T t = null;

        if (loadedPrefabs.ContainsKey(path))
        {
            t = (T)loadedPrefabs[path];
        }
        else
        {
            t = Resources.Load<T>(path);
            loadedPrefabs[path] = t;
        }

        if (t == null)
            return null;
        return Object.Instantiate<T>(t);
    }
}
