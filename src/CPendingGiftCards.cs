using System;
using System.Collections.Generic;

/// <summary>
/// Player cards waiting in the mailbox because the inventory had no free slot. Saved as
/// "playerId,level,expiry" entries joined by ';'.
/// </summary>
[Serializable]
public class CPendingGiftCards
{
	/// <summary>
	/// A card waits this long (seconds) before its mail expires.
	/// </summary>
	private const long MAIL_LIFETIME = 7 * 24 * 60 * 60;

	private List<CMail.MailData> m_lstMails = new List<CMail.MailData>();

	public CPendingGiftCards()
	{
	}

	public CPendingGiftCards(string a_strData)
	{
		foreach (string entry in a_strData.Replace("\"", string.Empty).Split(';'))
		{
			string[] values = entry.Split(',');
			if (values.Length != 3)
			{
				continue;
			}
			CMail.MailData mail = new CMail.MailData();
			mail.MailType = CMail.MailDataType.PlayerCard;
			mail.Message = values[0] + "," + values[1];
			mail.TimeStamp = long.Parse(values[2]);
			m_lstMails.Add(mail);
		}
	}

	public List<CMail.MailData> Mails
	{
		get { return m_lstMails; }
	}

	public void AddNewPlayerCardToMail(int a_playerId, int a_level)
	{
		CMail.MailData mail = new CMail.MailData();
		mail.MailType = CMail.MailDataType.PlayerCard;
		mail.Message = a_playerId + "," + a_level;
		mail.TimeStamp = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted + MAIL_LIFETIME;
		m_lstMails.Add(mail);
	}

	public bool CanPushCard()
	{
		return Singleton<CUserInventory>.Instance.GetEmptyInventorySlots() > 0;
	}

	/// <summary>
	/// Puts the mailed card into the inventory and takes the mail out of the box.
	/// </summary>
	public void MoveFromMailToInventory(CMail.MailData a_mail)
	{
		string[] ids = a_mail.Message.Split(',');
		CPlayerData card = Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(int.Parse(ids[0]), int.Parse(ids[1]));
		if (card != null)
		{
			Singleton<CUserInventory>.Instance.AddItemToInventory(card);
		}
		m_lstMails.Remove(a_mail);
	}

	public string GetString()
	{
		List<string> entries = new List<string>();
		foreach (CMail.MailData mail in m_lstMails)
		{
			entries.Add(mail.Message + "," + mail.TimeStamp);
		}
		return string.Join(";", entries.ToArray());
	}
}
