/*
 * Handles the server reply for the daily bonus grid load. On success the first stored JSON
 * document goes to DailyBonusGrid, on failure an error popup shows the App42 error code and
 * network token, and both paths reset the storage data.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

internal class NCBDailyBonusGrid : IGNetworkCallBack
{
	#region Methods
	public NCBDailyBonusGrid (NetworkCall a_call)
	{
		m_Token = a_call;
	}

	public override void OnSuccess (object response)
	{
		base.OnSuccess (response);

		DailyBonusGrid.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());

		ResetStorageData();
	}

	public override void OnException (System.Exception ex)
	{
		base.OnException (ex);
		
		/*! 
			Called when gamestorage data load gets an exception
		*/
		App42Exception appex = (App42Exception) ex;
		
		m_appErrorCode = appex.GetAppErrorCode ();
		string strError = string.Empty;
		CGameFSM.Instance.NetworkErrorPopup ("Daily Bonus Failed, Exception: " + m_appErrorCode+ " Network Token: "+ Singleton<NetworkManager>.Instance.NetwokCallToken + " " + strError);

		ResetStorageData();
	}
	#endregion Methods
}
