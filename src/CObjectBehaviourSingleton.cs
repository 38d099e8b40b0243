using System.Collections;
using UnityEngine;

/// <summary>
/// A scene behaviour reached through Instance: the object registers itself when it wakes, and
/// Instance looks it up in the scene if asked before that. The instance is kept until the next
/// one wakes, so the managers that call it every frame still reach it while its scene is swapped.
/// </summary>
public class CObjectBehaviourSingleton<T> : CObjectBehaviour where T : CObjectBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if ((object)s_Instance == null)
            {
                s_Instance = (T)Object.FindObjectOfType(typeof(T));
            }
            return s_Instance;
        }
    }

    private void Awake()
    {
        s_Instance = this as T;
        Initialize();
    }

    public virtual void Initialize()
    {
    }

    /// <summary>
    /// The default waits one frame and builds nothing; handlers with an avatar override it.
    /// </summary>
    public virtual IEnumerator SetupAvatar()
    {
        yield return null;
    }

    public virtual IEnumerator SetupAvatarForNets()
    {
        yield return null;
    }

    public virtual void DestroyAvatar()
    {
    }
}
