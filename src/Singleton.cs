using System;

/// <summary>
/// A plain class singleton. T keeps its constructor private, so the instance is made here through
/// reflection on first use, and an ISingleton is then told through OnInstanceCreated.
/// </summary>
public class Singleton<T> where T : class
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = (T)Activator.CreateInstance(typeof(T), true);
                ISingleton singleton = s_Instance as ISingleton;
                if (singleton != null)
                {
                    singleton.OnInstanceCreated();
                }
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Getting Instance creates and sets up the singleton; this makes sure that has happened.
    /// </summary>
    public virtual void Initialize()
    {
    }
}
