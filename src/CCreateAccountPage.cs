/*
 * Handles the sign-up form. The OK handler hides every error marker, reads the four inputs, and
 * sends an entry to the game FSM when it is complete, alphanumeric, matching and not abusive; it
 * then shows an error object for each field that failed. The guest handler skips the form, builds
 * a generated name, email and random nine-digit password, and sends them through the same FSM
 * call. The OK, guest and back handlers all end by hiding the navigation bar through
 * ImmersiveModeEnabler.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class CCreateAccountPage : CUIPage
{
    //UI variables
    public UIInput m_InputTeamName;
    public UIInput m_InputEmail;
    public UIInput m_InputPassword;
    public UIInput m_InputReenteredPassword;

    //User inputs
    public string m_UserTeamName;
    public string m_UserEmail;
    public string m_UserPassword;
    public string m_UserReenteredPassword;

    //Error Messages
    public GameObject m_ErrorEnterTeamName;
    public GameObject m_ErrorAbusiveTeamName;
    public GameObject m_ErrorEmail;
    public GameObject m_ErrorPassword;
    public GameObject m_ErrorRePassword;
    public GameObject m_ErrorPasswordsDoNotMatch;

    public GameObject m_BackButton;

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.CREATE_ACCOUNT_PAGE;
    }

    protected override void OnStart()
    {
        base.OnStart();
        // Seeds the stored team name from settings; OnOkButtonClicked later overwrites it from the
        // input field.
        m_UserTeamName = CGameSettings.UserTeamName;

    }

    public void OnOkButtonClicked()
    {
        CGameFSM.Instance.IsGuest = false;
        // Every error object is hidden first, so only the errors found in this attempt are shown.
        m_ErrorEnterTeamName.SetActive(false);
        m_ErrorAbusiveTeamName.SetActive(false);
        m_ErrorEmail.SetActive(false);
        m_ErrorPassword.SetActive(false);
        m_ErrorRePassword.SetActive(false);
        m_ErrorPasswordsDoNotMatch.SetActive(false);

        string _UserTeamName = m_InputTeamName.value;
		// The email is lowercased before it is stored and sent.
		string _UserEmail = m_InputEmail.value.ToLower();
        string _UserPassword = m_InputPassword.value;
        string _UserReenteredPassword = m_InputReenteredPassword.value;

        if (_UserTeamName != null || _UserTeamName != string.Empty)
        {
            m_UserTeamName = _UserTeamName;
        }

        if (_UserEmail != null || _UserEmail != string.Empty)
        {
            m_UserEmail = _UserEmail;
        }

        if (_UserPassword != null || _UserPassword != string.Empty)
        {
            m_UserPassword = _UserPassword;
        }

        if (_UserReenteredPassword != null || _UserReenteredPassword != string.Empty)
        {
            m_UserReenteredPassword = _UserReenteredPassword;
        }

        // Submission needs all four fields non-empty and a team name of letters and digits only.
        // Within that, mismatched passwords or an abusive name show their error instead of
        // submitting.
        if (m_UserTeamName != string.Empty && IsUserIdValid(m_UserTeamName) && m_UserEmail != string.Empty && m_UserPassword != string.Empty && m_UserReenteredPassword != string.Empty)
        {
            if (m_UserPassword == m_UserReenteredPassword)
            {
                if (AbusiveData.Instance.IsAbusive(m_UserTeamName))
                {
                    m_ErrorAbusiveTeamName.SetActive(true);
                }
                else
                {
                    GameFSM.OnCreateAccountOkClicked(m_UserTeamName, m_UserEmail, m_UserPassword, m_UserReenteredPassword);
                }
            }
            else
            {
                m_ErrorPasswordsDoNotMatch.SetActive(true);
            }
        }

        // These checks run whether or not the entry was submitted, and each empty field shows its
        // own error.
        if (m_UserTeamName == string.Empty)
        {
            m_ErrorEnterTeamName.SetActive(true);
            m_ErrorEnterTeamName.GetComponent<UILabel>().text = "Please Enter User Name";
        }

        // Email cant Be Empty
        if (m_UserEmail == string.Empty)
        {
            m_ErrorEmail.SetActive(true);
        }

        // Password Cant Be Empty
        if (m_UserPassword == string.Empty)
        {
            m_ErrorPassword.SetActive(true);
        }

        // Re Password Cant Be Empty
        if (m_UserReenteredPassword == string.Empty)
        {
            m_ErrorRePassword.SetActive(true);
        }

        // An empty name passes this test because the pattern allows zero characters, so the
        // 'Please Enter User Name' text set above is kept. A name such as 'Team 1' fails and shows
        // 'Invalid Username'.
        if (!IsUserIdValid(m_UserTeamName))
        {
            m_ErrorEnterTeamName.SetActive(true);
            m_ErrorEnterTeamName.GetComponent<UILabel>().text = "Invalid Username";
        }

		ImmersiveModeEnabler.p_GetInstance.HideNavigationBar ();
    }

    public void OnGuestUserLogInClicked()
    {
        CGameFSM.Instance.IsGuest = true;
        PlayerPrefs.SetInt("IsGuest",1);

        // File time counts 100-nanosecond ticks, so dividing by 10000 gives milliseconds. The
        // remainder modulo 1000000000 leaves at most nine digits after the 'g'.
        string _obfuscatedUserName = "g"+(System.DateTime.UtcNow.ToFileTimeUtc() / 10000) % 1000000000;
        string _obfuscatedEmail = _obfuscatedUserName + "@guest.com";
        byte[] _randomBytes = new byte[4];
        // Four bytes from the system cryptographic random generator supply the password number.
        using (System.Security.Cryptography.RNGCryptoServiceProvider _rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
        {
            _rng.GetBytes(_randomBytes);
        }
        // The remainder lies in 0..899999999, and adding 100000000 always gives nine digits. For
        // example, 4000000000 % 900000000 = 400000000, which gives 500000000.
        string _UserPassword = "guest" + (System.BitConverter.ToUInt32(_randomBytes, 0) % 900000000 + 100000000);
        // The password is passed twice so the receiver gets a matching re-entry.
        GameFSM.OnCreateAccountOkClicked(_obfuscatedUserName, _obfuscatedEmail, _UserPassword, _UserPassword);

		ImmersiveModeEnabler.p_GetInstance.HideNavigationBar ();
    }

    public void OnBackButtonPressed()
    {
        GameFSM.OnCreateAccountBackClicked();
		ImmersiveModeEnabler.p_GetInstance.HideNavigationBar ();
    }

    public void OnNextButtonPressed()
    {
    }

    public void UpdateTeamNameTextField(string a_TextFieldData)
    {
    }

    public void AccountSucessfullyCreated()
    {
        DebugUtils.Log("Account Sucessfully Created", 0, DebugCategory.ALL);
    }

    public void CreateAccountFailed()
    {
        DebugUtils.Log("Create Account Failed", 0, DebugCategory.ALL);
    }

    public static bool IsUserIdValid(string a_userid)
    {
        // The pattern accepts zero or more ASCII letters or digits across the whole string, so ''
        // is valid and any space or symbol is not.
        Regex _regexPattern = new Regex("^[a-zA-Z0-9]*$");
        return  _regexPattern.IsMatch(a_userid);
    }

    public void DisableUserNameErrorMsg()
    {
        // Hides the name error only while it is showing; the three Disable methods below follow
        // the same pattern for their own errors.
        if(m_ErrorEnterTeamName.activeSelf)
        {
            m_ErrorEnterTeamName.SetActive(false);
        }
    }

    public void DisableEmailErrorMsg()
    {
        if (m_ErrorEmail.activeSelf)
        {
            m_ErrorEmail.SetActive(false);
        }
    }

    public void DisablePasswordErrorMsg()
    {
        if (m_ErrorPassword.activeSelf)
        {
            m_ErrorPassword.SetActive(false);
        }
    }

    public void DisableRePasswordErrorMsg()
    {
        if (m_ErrorRePassword.activeSelf)
        {
            m_ErrorRePassword.SetActive(false);
        }
    }
}
