using System;
using UnityEngine;

/// <summary>
/// Answer to downloading the user data in a sync from the server: the server's inventory, wallet,
/// mail and sales replace the local ones, then the sync goes on with the game data.
/// </summary>
internal class NCBSyncUserProfileFromServer : IGNetworkCallBack
{
    public NCBSyncUserProfileFromServer(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        string userData = jsonDocList[0].GetJsonDoc().ToString();
        Singleton<StorageManager>.Instance.InventoryDocId = jsonDocList[0].GetDocId().ToString();
        PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
        Singleton<StorageManager>.Instance.SaveOrUpdateDocumentByKeyValueInLocal(Singleton<StorageManager>.Instance.DbName,
            StorageManager.m_userInventoryCollection, StorageManager.m_userIdKey, Singleton<UserManager>.Instance.UserName, userData, false, false);
        ResetStorageData();
        Singleton<CUserInventory>.Instance.SetUserInventoryPC(new JSON(userData));
        Singleton<CUserInventory>.Instance.SerializeInventoryData();
        Singleton<StorageManager>.Instance.SyncGameCollectionFromServer();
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
