using System;
using UnityEngine;

/// <summary>
/// Answer to uploading the user data (inventory, wallet, mail, sales) in a sync to the server;
/// the sync goes on with the game data.
/// </summary>
internal class NCBSyncUserProfile : IGNetworkCallBack
{
    public NCBSyncUserProfile(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        Singleton<StorageManager>.Instance.InventoryDocId = jsonDocList[0].GetDocId().ToString();
        CGameFSM.Instance.ServerUpdatedOnTimeUserData = DateTime.Parse(jsonDocList[0].GetUpdatedAt()).ToString();
        PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
        ResetStorageData();
        Singleton<StorageManager>.Instance.SynGameCollectionToServer();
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
