/*
 * Handles the reply to creating the user inventory document. It records the document id and tells
 * CGameFSM the inventory is loaded. If a user is logged in, it saves the score. It stores the
 * server update time in CGameFSM and PlayerPrefs and keeps the document body as the saved profile
 * JSON. Both paths end with ResetStorageData.
 */
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;

internal class NCBCreateUserInventory : IGNetworkCallBack
{
    public NCBCreateUserInventory(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBCreateUserInventory.OnSucess Called!!!", 3, DebugCategory.USER4);

        base.OnSuccess(response);
        base.OnSuccess(response);
        Singleton<StorageManager>.Instance.InventoryDocId = jsonDocList[0].GetDocId().ToString();
        CGameSettings.GenericPopupText = "Inventory received";
        CGameFSM.Instance.PostLoadUpdatedInventoryComplete();
        if (Singleton<UserManager>.Instance.IsLoggedin)
            Singleton<ScoreManager>.Instance.SaveScore();
        // The time is reformatted with the current culture for the LocalLastSavedTimeUserData_
        // key, while UpdatedOnUserDataLocal_ keeps the raw server string.
        CGameFSM.Instance.LocalLastSavedTimeUserData =
            CGameFSM.Instance.ServerUpdatedOnTimeUserData = System.DateTime.Parse(jsonDocList[0].GetUpdatedAt())
                .ToString();
        PlayerPrefs.SetString("LocalLastSavedTimeUserData_" + CGameFSM.Instance.LastLoggedInUser,
            CGameFSM.Instance.LocalLastSavedTimeUserData);
        PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser,
            jsonDocList[0].GetUpdatedAt());
        // This JSON is built from the document body.
        CGameFSM.Instance.savedJsonResponseFromProfile = new JSON(jsonDocList[0].GetJsonDoc());
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }
}
