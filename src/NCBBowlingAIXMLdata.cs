/*
 * Handles the reply to the bowling AI XML request. An Upload response logs the first file's URL
 * and hands it to UploadManager, tagged LoadingBowlingAIdata. A failure shows a network error
 * popup with the App42 error code and the network token. Both paths end with ResetStorageData.
 */
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.upload;
using UnityEngine;

internal class NCBBowlingAIXMLdata : IGNetworkCallBack
{
    public NCBBowlingAIXMLdata(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        if (response is Upload)
        {
            Upload upload = (Upload) response;
            IList<Upload.File> files = upload.GetFileList();
            Debug.Log("GotUrl: " + files[0].GetUrl());
            // This passes the bowling tag, not the batting one. Only files[0] is used, so an empty
            // list throws.
            MBSingleton<UploadManager>.Instance.HandleSuccess(files[0].GetUrl(), NetworkCall.LoadingBowlingAIdata);
        }

        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception _ = (App42Exception) ex;
        m_appErrorCode = _.GetAppErrorCode();
        string CompleInfo = string.Empty;
        CGameFSM.Instance.NetworkErrorPopup("Bowling AI data Failed, Exception: " + m_appErrorCode +
                                            " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken +
                                            " " + CompleInfo);
        ResetStorageData();
    }
}
