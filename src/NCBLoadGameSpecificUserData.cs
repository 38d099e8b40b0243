using System;

/// <summary>
/// Answer to the user's game data load: keeps the document id, the server copy (for the
/// local/server comparison) and its time, and hands the document to the game. A user without a
/// game data document (2601) gets the default one created.
/// </summary>
internal class NCBLoadGameSpecificUserData : IGNetworkCallBack
{
    private const int DOCUMENT_NOT_FOUND = 2601;

    public NCBLoadGameSpecificUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        string gameData = jsonDocList[0].GetJsonDoc().ToString();
        Singleton<StorageManager>.Instance.UserDataDocId = jsonDocList[0].GetDocId().ToString();
        CGameFSM.Instance.savedJsonResponseFromLoad = new JSON(gameData);
        CGameFSM.Instance.ServerUpdatedOnTimeUserData = DateTime.Parse(jsonDocList[0].GetUpdatedAt()).ToString();
        ResetStorageData();
        CGameFSM.Instance.PostUserDataLoadedCallback(gameData, true);
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        int errorCode = m_appErrorCode;
        ResetStorageData();
        if (errorCode == DOCUMENT_NOT_FOUND)
        {
            Singleton<StorageManager>.Instance.CreateDefaultData(LoadUpdateNetworkCall.CreateUserData);
        }
        else
        {
            CGameFSM.Instance.NetworkErrorPopup("User data failed to load, Exception: " + errorCode
                + " Network Token: " + NetworkCall.LoadGameSpecificUserData);
        }
    }
}
