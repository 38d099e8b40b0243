/*
 * Ends an upload sync. On success it records the returned document id and server update time for
 * the last logged-in user, clears that user's local-change flag and both sync flags, then switches
 * the data sync popup to success. On failure it clears only the in-progress flag, leaving
 * ShouldSyncToServer as it was, and shows the failed popup.
 */
using System;
using UnityEngine;

/// <summary>
/// Answer to uploading the game data, the last step of a sync to the server.
/// </summary>
internal class NCBSyncUserData : IGNetworkCallBack
{
    public NCBSyncUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        Singleton<StorageManager>.Instance.UserDataDocId = jsonDocList[0].GetDocId().ToString();
        // The keys carry LastLoggedInUser, so each account on the device keeps its own update time
        // and change flag; 0 marks no local change pending.
        PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
        PlayerPrefs.SetInt("LocalChange_" + CGameFSM.Instance.LastLoggedInUser, 0);
        Singleton<StorageManager>.Instance.SyncToServerInProgress = false;
        Singleton<StorageManager>.Instance.ShouldSyncToServer = false;
        ResetStorageData();
        // The popup may not be open: the as-cast gives null for a missing or other page, and then
        // no popup changes.
        CDataSyncPopupPage page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.DataSync) as CDataSyncPopupPage;
        if (page != null)
        {
            page.SwitchToSyncSuccessPopup();
        }
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<StorageManager>.Instance.SyncToServerInProgress = false;
        CDataSyncPopupPage page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.DataSync) as CDataSyncPopupPage;
        if (page != null)
        {
            page.SwitchToSyncFailedPopup();
        }
        ResetStorageData();
    }
}
