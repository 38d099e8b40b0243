using System;

/// <summary>
/// Answer to saving a new user's inventory and wallet re-made from the economy values.
/// </summary>
internal class NCBReUpdateNewUserData : IGNetworkCallBack
{
    public NCBReUpdateNewUserData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        ResetStorageData();
        CGameFSM.Instance.PostEconnomyValuesSavedToProfile();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        CGameFSM.Instance.NetworkErrorPopup("Saving new user data failed, Exception: " + m_appErrorCode
            + " Network Token: " + m_Token);
        ResetStorageData();
    }
}
