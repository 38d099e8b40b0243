using UnityEngine;
using System.IO;

public static class CAssetStreamingAssetsPath 
{
    public static string GetStreamingAssetPath(string a_AssetName)
	{
		string pathonDevice = "";
		
		// On Android the combined path is used as it is. On every other platform it gets a file:/
		// scheme. The folder is Android/Prefabs on all platforms.
		if (Application.platform == RuntimePlatform.Android)
			pathonDevice = Path.Combine(Application.streamingAssetsPath + "/Android/Prefabs/", a_AssetName);
		else
			pathonDevice = AddSchemeAndPath("file:/",Path.Combine(Application.streamingAssetsPath + "/Android/Prefabs/", a_AssetName));
		DebugUtils.Log("Getting file from : " + pathonDevice,(int)DebugFlag.ERROR,DebugCategory.ALL);
		return pathonDevice;
	}

	// Helper to add a scheme (like "file:/") and path.
	public static string AddSchemeAndPath(string scheme, string path)
	{
		// A null or empty path gives back the bare scheme. For example, "file:/" with "/data/x"
		// gives "file:/data/x".
		if (string.IsNullOrEmpty(path))
			return scheme;

		// Make sure we don't wind up with scheme+"//path", which is common and wrong.
		if (path[0] == '/')
			return scheme + path.Substring(1);

		return scheme + path;
	}
}
