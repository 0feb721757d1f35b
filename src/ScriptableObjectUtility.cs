/*
 * Thin wrappers around ScriptableObject.CreateInstance and Unity's loaded-object search, plus
 * private helpers that normalise separators and cut a path from a named directory onward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;


/// <summary>
/// Creates and finds ScriptableObject instances
/// </summary>
public static class ScriptableObjectUtility
{
    public static T CreateAsset<T>() where T : ScriptableObject
    {
        return ScriptableObject.CreateInstance<T>();
    }

    public static T GetAsset<T>(string path) where T : ScriptableObject
    {
        // Passes the type's full name as the asset name to the two-argument overload.
        return GetAsset<T>(path, typeof(T).ToString());
    }

    public static T GetAsset<T>(string path, string nameAsset) where T : ScriptableObject
    {
        // Returns one loaded instance of T, or null when none is loaded.
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public static IEnumerable<T> GetAssets<T>(string path) where T : ScriptableObject
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    private static string ProcessPath(string path)
    {
        // Turns platform separators into '/', so on Windows a\b becomes a/b.
        return path.Replace(Path.DirectorySeparatorChar, '/');
    }

    /// <summary>
    /// Returns shorted path that includes only directories from specified parent directory.
    /// </summary>
    private static string GetRightPartOfPath(string path, string after)
    {
        var splitted = path.Split('/');
        // The segment must match exactly. For example, Assets/Data/Items/x with after = "Data"
        // gives Data, Items and x joined by the platform separator.
        var parentIndex = Array.IndexOf<string>(splitted, after);

        if (parentIndex == -1)
        {
            // Returned when the segment is not in the path.
            return null;
        }

        return string.Join(Path.DirectorySeparatorChar.ToString(), splitted, parentIndex, splitted.Length - parentIndex);
    }
}
