/*
 * Handles the answer to a user data save. On success it records the server update time when a
 * document came back and clears the three origin flags. For the world cup reset case it also
 * leaves for the main menu. It then calls PostUserProfileDataRC with an empty string in every
 * success case. On failure it clears the network token, removes the wait page and shows the error
 * popup.
 */
using System;
using UnityEngine;

/// <summary>
/// Answer to a user data update; on success it does what the local replay of UpdateUserData does,
/// and records the server time of the update.
/// </summary>
internal class NCBUpdateUserData : IGNetworkCallBack
{
    public NCBUpdateUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        // The success answer may carry no document; then both stored update times stay as they
        // were.
        if (jsonDocList != null && jsonDocList.Count > 0)
        {
            // This field keeps DateTime.Parse's result reformatted by ToString in the current
            // culture, while the PlayerPrefs copy below keeps the server's raw string.
            CGameFSM.Instance.ServerUpdatedOnTimeUserData = DateTime.Parse(jsonDocList[0].GetUpdatedAt()).ToString();
            PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + CGameFSM.Instance.LastLoggedInUser, jsonDocList[0].GetUpdatedAt());
        }
        ResetStorageData();

        if (CGameFSM.Instance.m_isComingFromResetWorldCupData)
        {
            // On success only the reset path removes the wait page; the failure path always
            // removes it.
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
            CGameFSM.Instance.ChangeStateToMainMenu();
            CGameFSM.Instance.m_isComingFromResetWorldCupData = false;
        }
        if (CInAppManager.Instance.m_IsComingFromUserInventory)
        {
            CInAppManager.Instance.m_IsComingFromUserInventory = false;
        }
        if (Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments)
        {
            Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = false;
        }
        // Called after every flag is cleared, whichever origin the save had.
        CGameFSM.Instance.PostUserProfileDataRC(string.Empty);
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
        CGameFSM.Instance.NetworkErrorPopup("Saving user data failed, Exception: " + m_appErrorCode
            + " Network Token: " + m_Token);
        ResetStorageData();
    }
}
