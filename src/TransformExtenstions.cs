using System.Linq;
using UnityEngine;

/// <summary>
/// Lookups of a named child under a GameObject, inactive children included.
/// </summary>
public static class TransformExtenstions
{
    /// <summary>
    /// The first component T under a_Object (itself included) on an object named a_strName, or null.
    /// </summary>
    public static T FindComponentsInChildren<T>(this GameObject a_Object, string a_strName) where T : Component
    {
        T component = a_Object.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strName);
        if (component == null)
        {
            DebugUtils.Log("Could not find component in hierarchy name = " + a_strName, 0, DebugCategory.ALL);
        }
        return component;
    }

    public static GameObject FindInChildren(this GameObject a_Object, string a_strName)
    {
        Transform child = a_Object.GetComponentsInChildren<Transform>(true).FirstOrDefault(item => item.name == a_strName);
        return child != null ? child.gameObject : null;
    }
}
