/*
 * Checks network connectivity by calling a Java class through Unity's Android bridge.
 * OnInstanceCreated runs a one-time setup that stores the Java instance both query methods use.
 */
using UnityEngine;

public class CInternetChecker: Singleton<CInternetChecker>, ISingleton
{
    private static AndroidJavaClass m_admobPluginClass = null;
    private static AndroidJavaObject m_admobPluginObject = null;

    private CInternetChecker ()
    {
    }
    
    //This will be called only and only once when singleton instance is being created.
	public void OnInstanceCreated()
    {
        m_admobPluginClass = new AndroidJavaClass("com.brivilia.internetchecker.InternetChecker");
        m_admobPluginObject = m_admobPluginClass.CallStatic<AndroidJavaObject>("GetInstance");
    }
   
    public bool IsInternetAvailable() 
    {
        return m_admobPluginObject.CallStatic<bool>("CheckInternetConnectionSameThread");
    }

    /// <summary>
    /// Returns nothing itself; the names of a scene object and a method are passed to the Java call
    /// along with the request.
    /// </summary>
    public void IsInternetAvailable(string GameObjectName, string FunctionName)
    {
        m_admobPluginObject.CallStatic("CheckInternetConnectionNewThread", GameObjectName, FunctionName);

    }
}
