using System;
using System.Collections.Generic;

/// <summary>
/// The mailbox. Its mails are the user's pending gift cards, so claiming or purging a mail changes
/// what is saved under "pendingGiftCard".
/// </summary>
public class CMail
{
	public enum MailDataType
	{
		PlayerCard
	}

	/// <summary>
	/// One mail. A player card mail carries "playerId,level" and expires at TimeStamp (server
	/// seconds).
	/// </summary>
	[Serializable]
	public class MailData
	{
		public MailDataType MailType;
		public string Message;
		public long TimeStamp;
	}

	private static CMail m_instance;

	public static CMail Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new CMail();
			}
			return m_instance;
		}
	}

	public List<MailData> LstMails
	{
		get { return Singleton<CUserInventory>.Instance.PendingGiftCards.Mails; }
	}

	/// <summary>
	/// Removes the mails whose claim time has passed; with a_bExpiredOnly false it empties the box.
	/// </summary>
	public void PurgeOldMails(bool a_bExpiredOnly)
	{
		if (!a_bExpiredOnly)
		{
			LstMails.Clear();
			return;
		}
		LstMails.RemoveAll(mail => MBSingleton<CGameTimer>.Instance.GetSecondsRemainingLeft(mail.TimeStamp) <= 0);
	}
}
