/*
 * Handles the reply to the challengers list request. The whole jsonDocList goes to
 * CMultiplayerChallengersList. A failure is logged and calls LoadNextDataOnNoUserFound instead of
 * showing an error popup. Both paths end with ResetStorageData.
 */
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;

class NCBGetChallengersList : IGNetworkCallBack
{
    public NCBGetChallengersList(NetworkCall a_call)
    {
        m_Token = a_call;
        
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
		CMultiplayerChallengersList.Instance.LoadDataCall(jsonDocList);
        ResetStorageData();        
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception _ =  (App42Exception)ex;
        m_appErrorCode = _.GetAppErrorCode();    

        Debug.Log ( string.Empty + ex.ToString () );

		CMultiplayerChallengersList.Instance.LoadNextDataOnNoUserFound ();

        string CompleInfo = string.Empty;
        ResetStorageData();
    }
}
