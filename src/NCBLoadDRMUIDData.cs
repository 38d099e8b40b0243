using System;

/// <summary>
/// Answer of the licence server to a key lookup in DRMKeysCollection. Only a key document found
/// there and not yet used ("val" "0") goes on to activation; a used key, or a key the server does
/// not hold (2601), is refused with the popup.
/// </summary>
internal class NCBLoadDRMUIDData : IGNetworkCallBack
{
    private const int DOCUMENT_NOT_FOUND = 2601;

    public NCBLoadDRMUIDData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        if (jsonDocList == null || jsonDocList.Count == 0)
        {
            DRM_UIDManager.Instance.ShowPopUp("Exception!!!", "The Said Key Is Invalid, Please Contact Our support team.");
        }
        else
        {
            JSON keyData = new JSON(jsonDocList[0].GetJsonDoc().ToString());
            if (keyData.ContainsKey("val") && (string)keyData["val"] == "0")
            {
                Singleton<StorageManager>.Instance.DRMDocId = jsonDocList[0].GetDocId().ToString();
                DRM_UIDManager.Instance.OnKeyAuthanticated();
            }
            else
            {
                DRM_UIDManager.Instance.ShowPopUp("Exception!!!", "The Said Key Is Already In Use, Please Contact Our support team.");
            }
        }
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        if (m_appErrorCode == DOCUMENT_NOT_FOUND)
        {
            DRM_UIDManager.Instance.ShowPopUp("Exception!!!", "The Said Key Is Invalid, Please Contact Our support team.");
        }
        else
        {
            DRM_UIDManager.Instance.ShowPopUp("Exception!!!", "Exception: " + ex.Message);
        }
        ResetStorageData();
    }
}
