using UnityEngine;
using System;

/// <summary>
/// Email data record; the body is reached through p_MailBody.
/// </summary>
[Serializable]
public class CMailData
{
	#region Member Variables
	public string m_EmailID;
	public string m_Subject;
	string m_MailBody;
	#endregion
	
	#region Properties
	public string p_MailBody
	{
		get
		{
			return m_MailBody;
		}
		set
		{
			m_MailBody = value;
		}
	}	
	#endregion
}

//Singleton instance and provide me IBObject Behaviour Interface
public class CSendEmail:CObjectBehaviour
{	//email string
	string m_EmailAddress = string.Empty;
	string m_EmailSubject = string.Empty;
	
	public string m_EmailBody = string.Empty;
	//constructor
	public CSendEmail()
	{
	}	
	#region SINGLETON
	/// <summary>
	/// Created eagerly when the class is first used, so the instance is never null.
	/// </summary>
	private static CSendEmail m_SendMail = new CSendEmail();
	//Singleton Property
	public static CSendEmail pSendMailInstance
	{
		get 
		{ 
			
			return m_SendMail; 
		}
	}
	#endregion
	
	/// <summary>
	/// Reads Resources/JSONResources/&lt;name&gt;; when "Content" holds several entries, the last
	/// one wins. A missing asset leaves the previous values as they were.
	/// </summary>
	public void LoadEmailDetails(string a_fileName)
	{
		TextAsset textAsset = (TextAsset)Resources.Load("JSONResources/" +a_fileName);
		if (textAsset != null)
		{
			JSON content = new JSON(textAsset.text);
			JSON json = content["Content"];
			foreach (JSON entry in json)
			{
				DebugUtils.Log("a_EmailData[EmailAddress] : " + (string)entry["EmailAddress"]);
				DebugUtils.Log("a_EmailData[EmailSubject] : " + (string)entry["EmailSubject"]);

				m_EmailAddress = (string)entry["EmailAddress"];
				m_EmailSubject = (string)entry["EmailSubject"];
				
			}
		}
		else
		{
			DebugUtils.Log("********** Email JSON file not loaded from resources");
		}
		
	}
	
	public void SendMail()
	{
		// The subject and body are URL encoded, so spaces, '&' or '?' in
		// them do not change how the mail client reads the link.
		Application.OpenURL("mailto:" 
						+ m_EmailAddress 						
						+ "?subject=" + Uri.EscapeDataString(m_EmailSubject ?? string.Empty) 
						+ "&body=" + Uri.EscapeDataString(m_EmailBody ?? string.Empty));
	}
	
}
