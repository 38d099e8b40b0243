/*
 * Game manager that exposes a static Instance slot, a ResourceFound flag for other code to set,
 * and asset path helpers; streaming paths come from CAssetStreamingAssetsPath.
 */
using UnityEngine;
using System.Collections;
using LORROTEC;

public class CAssetDownloadManager : CIGGameManager
{

	public string m_ServerAddress = "http://static1.example/superstars/";
	public string  m_FileUrl;
	public static CAssetDownloadManager Instance
	{
		get { return m_dwnldMgr; }
		set { m_dwnldMgr = value; }
	}
	static CAssetDownloadManager m_dwnldMgr;
	
	private int m_Version = 1;
	private bool isResourceFound  = false;
	public bool ResourceFound
	{
		get{
			return isResourceFound;
		}
		set{
			isResourceFound = value;
		}
	}
	protected override void OnStart ()
	{
		base.OnStart ();
	}
	
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
	}

	public string GetStreamingPath(string a_assetName)
	{
		return CAssetStreamingAssetsPath.GetStreamingAssetPath(a_assetName);

	}
	
	/// <summary>
	/// Waiting for the end of the frame lets the current frame finish with its assets before unused
	/// ones are unloaded.
	/// </summary>
	IEnumerator ClearScene ()
	{
		yield return new WaitForEndOfFrame ();
		Resources.UnloadUnusedAssets();
	}

	public string GetPlatformSpecificString()
	{
       
		string pathSlash = "/";
	
		// The result is "/Android/" on every platform.
		pathSlash = pathSlash + "Android" + pathSlash;
        
		return pathSlash;
	}
    
}
