/*
 * Ends a download sync. The first document's game data is saved as the local copy under the
 * current user name, and its id and update time are recorded. The local-change and should-sync
 * flags are cleared, and the game reloads that data before the popup shows success. A failure only
 * switches the popup to the failed state and changes no local data or flag.
 */
using System;
using UnityEngine;

/// <summary>
/// Answer to downloading the game data, the last step of a sync from the server: the server's
/// profile, objectives, tours and purchases replace the local ones.
/// </summary>
internal class NCBSyncUserDataFromServer : IGNetworkCallBack
{
    public NCBSyncUserDataFromServer(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        string gameData = jsonDocList[0].GetJsonDoc().ToString();
        Singleton<StorageManager>.Instance.UserDataDocId = jsonDocList[0].GetDocId().ToString();
        // Storing the server's update time as the local one, with LocalChange_ set to 0, makes
        // local and server copies read as in step.
        PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
        PlayerPrefs.SetInt("LocalChange_" + CGameFSM.Instance.LastLoggedInUser, 0);
        Singleton<StorageManager>.Instance.SaveOrUpdateDocumentByKeyValueInLocal(Singleton<StorageManager>.Instance.DbName,
            StorageManager.m_GameSpecificUserDataCollection, StorageManager.m_userIdKey, Singleton<UserManager>.Instance.UserName, gameData, false, false);
        Singleton<StorageManager>.Instance.ShouldSyncToServer = false;
        ResetStorageData();
        // Runs after the local save and ResetStorageData, with the same string just stored, so
        // in-memory state matches the saved copy.
        CGameFSM.Instance.PostUserDataLoadedCallback(gameData, false);
        // The data sync page may not be open; then the cast gives null and no popup is switched.
        CDataSyncPopupPage page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.DataSync) as CDataSyncPopupPage;
        if (page != null)
        {
            page.SwitchToSyncSuccessPopup();
        }
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        CDataSyncPopupPage page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.DataSync) as CDataSyncPopupPage;
        if (page != null)
        {
            page.SwitchToSyncFailedPopup();
        }
        ResetStorageData();
    }
}
