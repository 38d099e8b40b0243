using System;

/// <summary>
/// Answer to the user's inventory load: keeps the document id, the server copy (for the
/// local/server comparison) and its time, and hands the document to the inventory. A user without
/// an inventory document (2601) gets the default one created.
/// </summary>
internal class NCBLoadUserInventory : IGNetworkCallBack
{
    private const int DOCUMENT_NOT_FOUND = 2601;

    public NCBLoadUserInventory(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        string userData = jsonDocList[0].GetJsonDoc().ToString();
        Singleton<StorageManager>.Instance.InventoryDocId = jsonDocList[0].GetDocId().ToString();
        CGameFSM.Instance.savedJsonResponseFromProfile = new JSON(userData);
        CGameFSM.Instance.ServerUpdatedOnTimeUserData = DateTime.Parse(jsonDocList[0].GetUpdatedAt()).ToString();
        ResetStorageData();
        CUserInventory.Instance.UserInventoryLoadedCallback(userData);
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        int errorCode = m_appErrorCode;
        ResetStorageData();
        if (errorCode == DOCUMENT_NOT_FOUND)
        {
            Singleton<StorageManager>.Instance.CreateDefaultData(LoadUpdateNetworkCall.CreateInventoryAndUserProfile);
        }
        else
        {
            CGameFSM.Instance.NetworkErrorPopup("User inventory failed to load, Exception: " + errorCode
                + " Network Token: " + NetworkCall.LoadUserInventory);
        }
    }
}
