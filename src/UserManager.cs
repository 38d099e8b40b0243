/*
 * Wraps the App42 user service for registration, login, logout and password changes, and serves as
 * the callback for its own requests. Before a tracked request it writes the request kind into
 * NetworkManager.Instance.NetwokCallToken; OnSuccess and OnException switch on that token, reset
 * it to None and report through EventManager with a leading bool that is true on failure. The
 * service is built in ReInitialize when online and rebuilt by most request methods that find it
 * null. A successful registration or login ends in OnLoginComplete, which stores the user name and
 * the session id that Logout later sends.
 */
using UnityEngine;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp;
using System.Collections.Generic;
using System;

public class UserManager : Singleton<UserManager>, ISingleton, com.shephertz.app42.paas.sdk.csharp.App42CallBack
{

    private UserService m_UserService = null;

    private bool m_isLoggedIn;
    /// <summary>
    /// Static, so the session id from the latest login is shared across instances; Logout passes it
    /// to the service.
    /// </summary>
    private static string m_sessionId;
    private string m_userName;
    private bool m_isNewUser;
    public User m_SavedUserObject = null;
    private bool m_IsCardBattleuser;

    private UserManager()
    {
    }

    #region Interface_Implementation
    public void OnInstanceCreated()
    {
        ReInitialize();
        DebugUtils.Log("UserManger Instance Created");
    }
    #endregion


    #region Public_Methods
    /// <summary>
    /// Clears the login flag even when offline; when offline the existing m_UserService is left as
    /// it was rather than rebuilt.
    /// </summary>
    public void ReInitialize()
    {
        m_isLoggedIn = false;

        if (!NetworkManager.Instance.IsOnline)
            return;

        m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService();
    }

    /// <summary>
    /// Returns only this class's flag, set by OnLoginComplete and cleared by ReInitialize, Logout
    /// and a confirmed logout; the App42 logged-in user is only written to the log.
    /// </summary>
    public bool IsLoggedin { get { DebugUtils.Log ("IsLoggedin -> " + App42API.loggedInUser, 3, DebugCategory.ALL);return m_isLoggedIn; } }
    public string UserName { get { return m_userName; } }
    public bool IsNewUser { get { return m_isNewUser; } set { m_isNewUser = value; } }
    public bool IsCardBattleuser { get { return m_IsCardBattleuser; } }
    #endregion

    #region User_Account_Management

    /// <summary>
    /// Registration stops with a connectivity popup when offline and returns silently when another
    /// tracked call is in flight; otherwise the credentials are kept in fields so OnSuccess can
    /// save them to PlayerPrefs once the server confirms.
    /// </summary>
    public void CreateShepHertzUser(string a_userName, string a_password, string a_emailId)
    {
        if (!NetworkManager.Instance.IsOnline)
        {
            CGameFSM.Instance.SetGenericPopupForLossOfInternetConnectivity(null);
            return;
        }

		// Rebuilding the App42 managers happens before the busy check, so it runs even when the
		// request is then refused.
		CGameFSM.Instance.ReinstantiateAllShephertzManager ();
		if(NetworkManager.Instance.NetwokCallToken != NetworkCall.None)
		{
			DebugUtils.Log("Calling Network call, but one call currently active : " + NetworkManager.Instance.NetwokCallToken);
			return;
		}
		// The token must be set before CreateUser, because the response callbacks read it to
		// recognise the reply as a registration.
		NetworkManager.Instance.NetwokCallToken = NetworkCall.RegisterUser;
		try
		{
			userName = a_userName;
			password = a_password;
			emailId = a_emailId;
			CGameSettings.GenericPopupText = "Creating a new User";

			if (m_UserService != null)
				m_UserService.CreateUser (a_userName, a_password, a_emailId, this);
			else
				DebugUtils.Log ("USER WAS OFFLINE HENCE THE INSTANCE OF m_UserService WAS NOT CREATED");
		}
		catch (App42Exception ex)
		{
			// A synchronous App42Exception frees the token and reports failure with the server's
			// error code, matching the asynchronous OnException path.
			NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
			EventManager.Instance.TriggerEvent( EventManager.eGameEvents.RegistrationCompleted, true, ex.GetAppErrorCode() );
			DebugUtils.Error ("CreateShepHertzUser: " + ex.GetAppErrorCode() + " " + ex.StackTrace);
		}
		DebugUtils.Log ("CreateShepHertzUser");
    }

	/// <summary>
	/// userName and password are overwritten by each register or login call, emailId only by
	/// registration.
	/// </summary>
	string userName = "demo";
	string password = "demo4";
	string emailId = "player@mail.example";
    /// <summary>
    /// Set in OnSuccess from the first user of a list result or from an exception's text.
    /// </summary>
    string result = string.Empty;
    /// <summary>
    /// Offline login is reported at once as a failure with code 8001; a busy network returns
    /// without raising any event.
    /// </summary>
    public void LoginUsingShepHertz(string a_userName, string a_password)
    {
		if (!NetworkManager.Instance.IsOnline) {
			NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
			EventManager.Instance.TriggerEvent (EventManager.eGameEvents.LoginCompleted, true, 8001);
			return;
		}
		if (!NetworkManager.Instance.IsNetworkFree) {
			DebugUtils.Warning("Trying to acces network when it is busy");
			return;
		}
		userName = a_userName;
		password = a_password;
		NetworkManager.Instance.NetwokCallToken = NetworkCall.LoginUser;
		DebugUtils.Log("a_userName = " + a_userName, 9, DebugCategory.USER2);
		// Credentials are saved before the server answers, so they persist even if authentication
		// then fails; issueOnLastLogin is cleared at the same time.
		PlayerPrefs.SetString("loginId", a_userName);
		PlayerPrefs.SetString("loginPassword", a_password);
		PlayerPrefs.SetString ("issueOnLastLogin", string.Empty);
		try {
			m_UserService.Authenticate (a_userName, a_password, this);
		} catch (App42Exception ex) {
			int appErrorCode = ex.GetAppErrorCode ();
			Debug.Log (string.Empty + ex.Message + "\tappErrorCode" + appErrorCode);
			NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
			EventManager.Instance.TriggerEvent (EventManager.eGameEvents.LoginCompleted, true, appErrorCode);
		}
		// Set whether or not Authenticate threw synchronously.
		CGameFSM.Instance.IsComingFromNetworkLoading = true;
    }

    /// <summary>
    /// The local flag is cleared first, so an offline logout still marks the user logged out
    /// without contacting the server.
    /// </summary>
    public void Logout()
    {
        m_isLoggedIn = false;
        if (!NetworkManager.Instance.IsOnline)
            return;

		if(m_UserService == null)
		{
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		NetworkManager.Instance.NetwokCallToken = NetworkCall.Logout;
		m_UserService.Logout(m_sessionId, this);
    }

    /// <summary>
    /// Offline calls return without any event; otherwise ResetPasswordResponse is raised from the
    /// callbacks.
    /// </summary>
    public void ResetUserPassword(string a_userName)
    {
        if (!NetworkManager.Instance.IsOnline)
            return;
		
		if(m_UserService == null)
		{
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		NetworkManager.Instance.NetwokCallToken = NetworkCall.RequestResetPassword;
		m_UserService.ResetUserPassword(a_userName, this);
    }

    /// <summary>
    /// Follows the same pattern as ResetUserPassword, answered through ChangePasswordResponse.
    /// </summary>
    public void ChangeUserPassword(string a_userName, string a_password, string a_newPassWord)
    {
        if (!NetworkManager.Instance.IsOnline)
            return;
		
		if(m_UserService == null)
		{
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		NetworkManager.Instance.NetwokCallToken = NetworkCall.ChangePassword;
		m_UserService.ChangeUserPassword(a_userName, a_password, a_newPassWord, this);
    }

    /// <summary>
    /// This and the helpers below set no call token, so a User response to them runs whichever case
    /// matches the current token, and none when it is None.
    /// </summary>
    void LockUser()
    {
		if (m_UserService == null) {
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		m_UserService.LockUser (userName, this);
    }

    void UnlockUser()
    {
		if (m_UserService == null) {
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		m_UserService.UnlockUser (userName, this);
    }

    void GetUser()
    {
		if (m_UserService == null) {
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		m_UserService.GetUser (userName, this);
    }

    void GetAllUsers()
    {
		if (m_UserService == null) {
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		m_UserService.GetAllUsers (this);
    }

    void UpdateEmail()
    {
		if (m_UserService == null) {
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		m_UserService.UpdateEmail (userName, emailId, this);
    }

    void DeleteUser()
    {
		if (m_UserService == null) {
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		m_UserService.DeleteUser (userName, this);
    }

    void CreateOrUpdateProfile()
    {
		User user = null;
		User.Profile profile = new User.Profile(user);
		profile.SetCountry("India");
		profile.SetCity("Sampletown");
		profile.SetFirstName("Alex");
		profile.SetLastName("Sample");
		profile.SetHomeLandLine("1234567890");
		profile.SetMobile("12345678900987654321");
		profile.SetOfficeLandLine("0987654321");
		profile.SetSex(UserGender.MALE);
		profile.SetState("UP");
		if (m_UserService == null) {
			CGameFSM.Instance.ReinstantiateAllShephertzManager ();
			m_UserService = NetworkManager.Instance.ServiceAPI.BuildUserService ();
		}
		m_UserService.CreateOrUpdateProfile (user, this);
    }

	//Called only when the API request was successful and the response is a SUCCESS
	public void OnSuccess(System.Object user)
	{
		try {
			// Single-user results are routed by the current token; any other result is treated as
			// a user list.
			if (user is User) {
				User userObj = (User)user;
				switch(NetworkManager.Instance.NetwokCallToken)
				{
				case NetworkCall.RegisterUser:
					NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
					m_isNewUser = true;

					// ResetForNewUser runs before OnLoginComplete, and the credentials held by
					// CreateShepHertzUser are saved only after the server accepts the
					// registration.
					CUserProfileRC.Instance.ResetForNewUser ();
					PlayerPrefs.SetString ("loginId", userName);
					PlayerPrefs.SetString ("loginPassword", password);
					PlayerPrefs.SetString ("loginEmail", emailId);
					OnLoginComplete (userObj);
					break;
				case NetworkCall.LoginUser:
					NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
					m_isNewUser = false;
					OnLoginComplete (userObj);
					break;
				case NetworkCall.RequestResetPassword:
					NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
					EventManager.Instance.TriggerEvent (EventManager.eGameEvents.ResetPasswordResponse, false);
					break;
				case NetworkCall.ChangePassword:
					NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
					EventManager.Instance.TriggerEvent (EventManager.eGameEvents.ChangePasswordResponse, false);
					break;
				case NetworkCall.Logout:
					NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
					// A confirmed logout clears the flag again; Logout already cleared it locally.
					m_isLoggedIn = false;
					break;
				}
			} else {
				// Only element zero of the list is read and stored in result.
				IList<User> usercollection = (IList<User>)user;
				result = usercollection [0].ToString ();
				DebugUtils.Log ("UserName : " + usercollection [0].GetUserName ());
				DebugUtils.Log ("EmailId : " + usercollection [0].GetEmail ());
			}
		} catch (App42Exception ex) {
			result = ex.ToString ();
			DebugUtils.Log ("App42Exception : " + ex);
		}
	}

	public void OnLoginComplete(User a_userObj)
	{
		// Clears CGameFSM.ignorecalls and the load-once and force-local flags before the user is
		// marked logged in.
		CGameFSM.ignorecalls = false;
		DebugUtils.Log ("OnLoginComplete called");

		NetworkManager.Instance.CompletedLoadOnce = false;
		MasterBase.ForceLoadLocal = false;

        m_isLoggedIn = true;
		// LastLoggedInUser is stored lower-cased while m_userName keeps the server's casing, so
		// 'Player1' is stored there as 'player1'.
		CGameFSM.Instance.LastLoggedInUser = a_userObj.GetUserName ().ToLower ();
		m_userName = a_userObj.GetUserName ();
		m_sessionId = a_userObj.GetSessionId ();

		// Random.Range with int bounds excludes the maximum, so the key lies between 1 and 1499.
		PushManager.Instance.UniqueLoginKey = UnityEngine.Random.Range (1, 1500);
		PushManager.Instance.OnLoginCompleted (false);
		if (!IsNewUser)
		{
			PushManager.Instance.PushToLogoutFromOtherDevices();
		}
		//Here the login is Complete
		EventManager.Instance.TriggerEvent (EventManager.eGameEvents.LoginCompleted, false, 0, a_userObj.GetUserName(), a_userObj.GetSessionId());

		PushManager.Instance.OnLoginCompleted (false);
		PushManager.Instance.PushToLogoutFromOtherDevices ();

		GooglePlayServicesManager.Insatance.GoogleplayLogin ();
	}

    public void OnException(Exception e)
    {
        App42Exception ex = (App42Exception)e;
		int appErrorCode = ex.GetAppErrorCode ();
		DebugUtils.Log(string.Empty + ex.Message + "\tappErrorCode" + appErrorCode);
		// Each tracked case frees the token before reporting so the next request can start;
		// failures of untracked calls are only logged.
		switch(NetworkManager.Instance.NetwokCallToken)
		{
		case NetworkCall.RegisterUser:
			NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
			// A failed guest registration is handed to CGameFSM.OnCreateAccountOkClicked with
			// generated credentials instead of raising RegistrationCompleted.
			if(CGameFSM.Instance.IsGuest)
			{
				string mailId = "g" + (DateTime.UtcNow.ToFileTimeUtc () / 10000) % 1000000000;
				string emailID = mailId + "@guest.com";
				// Random.Range(100, 999) yields 100 to 998, so names run from guest100 to guest998
				// and can repeat.
				string userNameLocal = "guest" + UnityEngine.Random.Range (100, 999);
				CGameFSM.Instance.OnCreateAccountOkClicked(mailId, emailID, userNameLocal, userNameLocal);
			}
			else
			{
				EventManager.Instance.TriggerEvent( EventManager.eGameEvents.RegistrationCompleted, true, appErrorCode );
			}
			break;
		case NetworkCall.LoginUser:
			NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
			EventManager.Instance.TriggerEvent (EventManager.eGameEvents.LoginCompleted, true, appErrorCode);
			break;
		case NetworkCall.RequestResetPassword:
			NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
			EventManager.Instance.TriggerEvent (EventManager.eGameEvents.ResetPasswordResponse, true, appErrorCode);
			break;
		case NetworkCall.ChangePassword:
			NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
			EventManager.Instance.TriggerEvent (EventManager.eGameEvents.ChangePasswordResponse, true, appErrorCode);
			break;
		case NetworkCall.Logout:
			NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
			break;
		}
    }
    #endregion

    void ShowGuestUserDetailsPopup(CUIPage aPage)
    {

    }
}
