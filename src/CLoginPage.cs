/*
 * Collects credentials, checks them locally and forwards them to the game state machine; it also
 * runs a forgot-password popup that sends an entered email the same way. OnStart prefills both
 * inputs from values saved in PlayerPrefs under loginId and loginPassword. Each press of
 * OnOkClicked first clears the stored copies and hides both error labels. It then refills the
 * copies only with inputs that pass its checks, submits when both are filled, and shows an error
 * label for each one left empty.
 */
using UnityEngine;
using JsonFx.Json;
using System.Linq;
using System.Text.RegularExpressions;

public class CLoginPage : CUIPage
{
	/// <summary>
	/// Built in OnStart; IsEmailFormatValid dereferences it, so that method needs the page to have
	/// started first.
	/// </summary>
	private Regex validEmailRegex;

    //Login Page.
	public UIInput m_Email;
	public UIInput m_Password;
	/// <summary>
	/// Hold the last accepted user name and password. Both are reset to empty on each OK press and
	/// set again only when the input passes its check.
	/// </summary>
	public string m_UserTeamName;
	public string m_UserPassword;

    //Error messages
    public GameObject m_ErrorEnterEmail;
    public GameObject m_ErrorEnterPassword;

    //Forget Password form -> Popup Forgot Password.
    public GameObject m_PopupForgotPassword;
    public GameObject m_PopupErrorEnterEmail;
    public UIInput m_PopupEmailField;
    private string m_PopupEmail;

	//----------------------------------------------------
	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.LOGIN_PAGE;
	}

	private void CacheReferences()
	{
        m_Email = FindComponentInChildren<UIInput>("EmailInputContainer");
        m_Password = FindComponentInChildren<UIInput>("PasswordInputLabel");
	}

    protected override void OnStart()
    {
        base.OnStart();

		validEmailRegex = EmailRegex();

		if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, 
														 CFTUEManager.eFTUEState.WorldTourRegister, 
														 CFTUEManager.eFTUEStateStatus.Complete))
		{
		}

		if (CGameSettings.SkipFTUEClicked == true)
		{
        }

		m_Email.value = PlayerPrefs.GetString("loginId", string.Empty);
		m_Password.value = PlayerPrefs.GetString("loginPassword", string.Empty);
    }

	/// <summary>
	/// Returns the first component of type T on this object or its active children whose GameObject
	/// name matches exactly, or null when none matches.
	/// </summary>
	private T FindComponentInChildren<T>(string a_strName) where T : Component
	{
		T widgetFound = gameObject.GetComponentsInChildren<T>().FirstOrDefault((T item) => 
		{
			return item.gameObject.name == a_strName;
		});

		return widgetFound;
	}

	/// <summary>
	/// Create a regex to test a valid email address
	/// </summary>
	/// <returns></returns>
	private Regex EmailRegex()
	{
		// Matched case-insensitively, so upper-case letters also pass the lowercase character
		// classes.
		string strEmailRegex = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";
		return new Regex(strEmailRegex, RegexOptions.IgnoreCase);
	}

	private bool IsEmailFormatValid(string emailAddress)
	{
		bool isValid = validEmailRegex.IsMatch(emailAddress);

		return isValid;
	}

	public void OnOkClicked()
	{
        string UserTeamName  = m_Email.value;
        string UserPassword  = m_Password.value;

        m_ErrorEnterEmail.SetActive(false);
        m_ErrorEnterPassword.SetActive(false);
        m_UserTeamName = string.Empty;
        m_UserPassword = string.Empty;
        
		if (UserTeamName != null ||
            UserTeamName != string.Empty)
        {
			// Only letters and digits pass. An input such as "bob.smith" leaves m_UserTeamName
			// empty, so the user-name error shows even though a value was typed.
			if (AlphaNumericString(UserTeamName))
			{
				m_UserTeamName = UserTeamName;
			}
        }

        string trimmedString = UserPassword.Trim();
        Debug.Log(trimmedString.Length + " : " + UserPassword.Length);
        if (UserPassword != null ||
            UserPassword != string.Empty)
        {
            // A password made only of spaces, such as "   ", trims to length 0 and is rejected. An
            // accepted password is stored untrimmed.
            if(trimmedString.Length > 0)
            {
                m_UserPassword = UserPassword;
            }
        }

        // When only one field is accepted, no login call is made and only the matching error label
        // is shown below.
        if (m_UserTeamName != string.Empty && m_UserPassword != string.Empty)
        {
			GameFSM.OnLoginOkClicked(m_UserTeamName, m_UserPassword, true);
        }
        //error message for username or password is empty
		if (m_UserTeamName == string.Empty)
        {
            m_ErrorEnterEmail.SetActive(true);
            m_ErrorEnterEmail.GetComponent<UILabel>().text = "Please Enter User Name";
        }
        if (m_UserPassword == string.Empty)
        {
            m_ErrorEnterPassword.SetActive(true);
        }
	}

    public bool AlphaNumericString(string s)
    {
		// The * quantifier lets an empty string match, so this returns true for an empty string;
		// OnOkClicked's later empty check is what rejects it.
		Regex r = new Regex("^[a-zA-Z0-9]*$");
        if (r.IsMatch(s))
        {
            return true;
        }
        return false;
    }

	public void OnForgotPasswordClicked()
	{
		m_PopupForgotPassword.SetActive(true);
	}

	public void OnRegisterNewUserClicked()
	{
		GameFSM.OnLoginCreateAccountClicked();
    }

   	public void OnBackButtonPressed()
    {
		GameFSM.OnLoginBackClicked();
		DebugUtils.Log("---------------HideNavigationBar-----------");
	}

	public void OnLoginSuccessful()
	{
		Debug.Log("LOGIN Successful");
	}

	public void OnLoginFailed()
	{
		DebugUtils.Log("LOGIN Failed");
	}

	public void PopupForgotPasswordCancleClicked()
	{
		m_PopupForgotPassword.SetActive(false);
	}

	public void PopupForgotPasswordOkClicked()
	{
		m_PopupErrorEnterEmail.SetActive(false);
		//first check if there is an email entered in email field
		if ((m_PopupEmailField.value != null) && m_PopupEmailField.value != string.Empty)
		{
			m_PopupEmail = m_PopupEmailField.value;
			GameFSM.OnLoginForgotPasswordClicked(m_PopupEmail);
		}
		else
		{
			m_PopupErrorEnterEmail.SetActive(true);
		}
	 }

     public void DisableUserNameErrorMsg()
     {
         if (m_ErrorEnterEmail.activeSelf)
             m_ErrorEnterEmail.SetActive(false);
     }
     public void DisablePasswordErrorMsg()
     {
         if (m_ErrorEnterPassword.activeSelf)
             m_ErrorEnterPassword.SetActive(false);
     }
}
