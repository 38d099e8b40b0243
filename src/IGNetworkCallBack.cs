/*
 * Handles the replies to network requests. On success it keeps a storage result and its JSON
 * documents, and clears the pending-call token on NetworkManager. On failure it records the
 * application error code. The AB-test subclass only clears the token.
 */
using System.Collections.Generic;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;


class IGNetworkCallBack : App42CallBack
{
	/// <summary>
	/// Identifies which request this callback answers; ResetStorageData sets it back to None.
	/// </summary>
	public NetworkCall m_Token;
	protected Storage storage;
	protected IList<Storage.JSONDocument> jsonDocList;
	protected int m_appErrorCode =-1; 
	public  IGNetworkCallBack ()
	{
	}
		
		
	/// <summary>
	/// Only Storage responses are kept and clear the token; any other response leaves both the
	/// fields and the token unchanged.
	/// </summary>
	public virtual void OnSuccess(object response) 
	{
        DebugUtils.Log("OnSuccess " + Singleton<NetworkManager>.Instance.NetwokCallToken, DebugColor.Black, DebugCategory.ALL);

		if(response is Storage)
		{  
			storage = (Storage)response;
			jsonDocList = (IList<Storage.JSONDocument>) storage.GetJsonDocList ();
			Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
		}
	}

	protected virtual void ResetStorageData ()
	{
		m_Token = NetworkCall.None;
		storage = null;
		jsonDocList = null;
		m_appErrorCode = -1;
	}
		
	/// <summary>
	/// Expects an App42Exception, and the cast throws for any other exception type; the error code
	/// stays stored until ResetStorageData.
	/// </summary>
	public virtual void OnException(System.Exception e)
	{	
		App42Exception ex = (App42Exception)e;
		        this.m_appErrorCode = ex.GetAppErrorCode();
        DebugUtils.Log("OnException " + ex.GetMessage() + " code " + ex.GetAppErrorCode() , DebugColor.Black, DebugCategory.ALL);
        DebugUtils.Log("Message OnException " + ex.Message + " code " + ex.GetAppErrorCode(), DebugColor.Black, DebugCategory.ALL);
	}

	public virtual void OkButtonClicked ()
	{
	}

}




/// <summary>
/// Saves the call token it is given, and on a Storage success only clears the global token, without
/// filling the inherited storage fields.
/// </summary>
class NCBAddOrUpdataUserABTestData : IGNetworkCallBack
{
	
	public NCBAddOrUpdataUserABTestData(NetworkCall a_call)
	{
		m_Token = a_call;
	}
	public override void OnSuccess(object response) 
	{
		if(response is Storage)
		{  
			Storage storage = (Storage)response;
			Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
		}
	}
	public override void OnException(System.Exception ex)
	{	
		base.OnException(ex);
	}
}
