/*
 * Handles the reply to the batting AI data request. An Upload response passes the first file's URL
 * to UploadManager, tagged LoadBattingAIdata. A failure shows a network error popup with the App42
 * error code and the current network token. Both paths end with ResetStorageData.
 */
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.upload;

internal class NCBBattingAIData : IGNetworkCallBack
{
    public NCBBattingAIData(NetworkCall a_call)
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
            // Only files[0] is read, so an empty file list would throw here.
            MBSingleton<UploadManager>.Instance.HandleSuccess(files[0].GetUrl(), NetworkCall.LoadBattingAIdata);
        }

        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception _ = (App42Exception) ex;
        m_appErrorCode = _.GetAppErrorCode();
        string CompleInfo = string.Empty;
        CGameFSM.Instance.NetworkErrorPopup("Batting AI data Failed, Exception: " + m_appErrorCode +
                                            " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken +
                                            " " + CompleInfo);
        ResetStorageData();
    }
}
