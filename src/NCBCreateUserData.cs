/*
 * Handles the reply to creating a new user data document. On success it records the document id
 * and keeps the JSON as the loaded response. It stores the server update time in CGameFSM and in
 * PlayerPrefs, keyed by the last logged-in user. It then passes the JSON to
 * PostUserDataLoadedCallback and raises a creation counter. Both paths end with ResetStorageData.
 */
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;

internal class NCBCreateUserData : IGNetworkCallBack
{
    public NCBCreateUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        DebugUtils.Log("NCBCreateUserData.OnSucess Called!!!", 3, DebugCategory.USER4);

        base.OnSuccess(response);
        Singleton<StorageManager>.Instance.UserDataDocId = jsonDocList[0].GetDocId().ToString();
        CGameSettings.GenericPopupText = "New user data created";
        CGameFSM.Instance.savedJsonResponseFromLoad = (JSON) jsonDocList[0].GetJsonDoc().ToString();
        // The update time is parsed and rewritten with DateTime's default ToString, so it follows
        // the current culture.
        CGameFSM.Instance.LocalLastSavedTimeUserData =
            CGameFSM.Instance.ServerUpdatedOnTimeUserData = System.DateTime.Parse(jsonDocList[0].GetUpdatedAt())
                .ToString();
        PlayerPrefs.SetString("LocalLastSavedTimeUserData_" + CGameFSM.Instance.LastLoggedInUser,
            CGameFSM.Instance.LocalLastSavedTimeUserData);
        CGameFSM.Instance.PostUserDataLoadedCallback(jsonDocList[0].GetJsonDoc().ToString(), true);
        // This key stores the raw server string, not the reformatted value.
        PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + CGameFSM.Instance.LastLoggedInUser,
            jsonDocList[0].GetUpdatedAt());
        // The counter grows only up to 3: 2 becomes 3, and 3 stays.
        if (PlayerPrefs.GetInt("NewUserFileCreated", 0) <= 2)
        {
            PlayerPrefs.SetInt("NewUserFileCreated", PlayerPrefs.GetInt("NewUserFileCreated", 0) + 1);
            DebugUtils.Log("NewUserFileVersion -> " + PlayerPrefs.GetInt("NewUserFileCreated", 0), 3,
                DebugCategory.USER4);
        }
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }
}
