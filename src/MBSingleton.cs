using UnityEngine;

/// <summary>
/// A behaviour singleton: Instance is the one in the scene, or, if there is none, one made on first
/// use on its own object that survives scene loads. An ISingleton is told through OnInstanceCreated.
/// </summary>
public class MBSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = (T)Object.FindObjectOfType(typeof(T));
                if (s_Instance == null)
                {
                    GameObject singletonObject = new GameObject(typeof(T).Name);
                    Object.DontDestroyOnLoad(singletonObject);
                    s_Instance = singletonObject.AddComponent<T>();
                }
                ISingleton singleton = s_Instance as ISingleton;
                if (singleton != null)
                {
                    singleton.OnInstanceCreated();
                }
            }
            return s_Instance;
        }
    }

    public virtual void Initialize()
    {
    }
}
