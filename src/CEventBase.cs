/*
 * Reads one event entry in Initilise and exposes it through getters. Each numeric field goes
 * through ReadInt, which falls back to a default when the key is missing or its string is not an
 * integer. Unix-second times become UTC DateTime values when read. GetEventRewards builds its
 * bundle from CRewardsHandler's answers, not from the parsed lbRewards rows. The implicit bool
 * conversion lets callers write if (evt) as a null test.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One event (tournament) of the events master, read from an entry of its "events" list:
/// {"id","type","leaderboard","minTier","maxTier","cards":"id,id,...","silverCost","goldCost",
/// "start","end" (unix seconds),"lbRewards":[{"from","to","silver","gold"},...]}, all values
/// strings. Tests true when it exists.
/// </summary>
[Serializable]
public class CEventBase
{
	private int m_iId;
	private int m_iType;
	private string m_strLeaderBoardName = string.Empty;
	/// <summary>
	/// Initilise never reads this field, so it stays Default.
	/// </summary>
	private LeaderBoardType m_eLeaderBoardType = LeaderBoardType.Default;
	private int m_iMinTier;
	/// <summary>
	/// Same fallback Initilise uses when "maxTier" is missing or unparsable.
	/// </summary>
	private int m_iMaxTier = 15;
	private List<int> m_lstSpecificCards = new List<int>();
	private int m_iSilverCost;
	private int m_iGoldCost;
	private long m_lStartTime;
	private long m_lEndTime;
	private List<CEventLeaderBoardRewards> m_lstRewards = new List<CEventLeaderBoardRewards>();

	public CEventBase()
	{
	}

	public static implicit operator bool(CEventBase a_objEvent)
	{
		return !object.ReferenceEquals(a_objEvent, null);
	}

	private static int ReadInt(JSON a_objJSON, string a_strKey, int a_iDefault)
	{
		int value;
		// The value is cast to string, so a non-numeric string such as "abc" gives the default.
		if (a_objJSON.ContainsKey(a_strKey) && int.TryParse((string)a_objJSON[a_strKey], out value))
		{
			return value;
		}
		return a_iDefault;
	}

	public void Initilise(JSON a_objJSON)
	{
		m_iId = ReadInt(a_objJSON, "id", 0);
		m_iType = ReadInt(a_objJSON, "type", 0);
		if (a_objJSON.ContainsKey("leaderboard"))
		{
			m_strLeaderBoardName = (string)a_objJSON["leaderboard"];
		}
		m_iMinTier = ReadInt(a_objJSON, "minTier", 0);
		m_iMaxTier = ReadInt(a_objJSON, "maxTier", 15);
		// The lists are rebuilt here, so calling Initilise again replaces earlier cards and
		// rewards instead of appending to them.
		m_lstSpecificCards = new List<int>();
		if (a_objJSON.ContainsKey("cards"))
		{
			// Entries that do not parse are skipped. "3, 7,,x" gives [3, 7], since the default
			// integer style allows surrounding whitespace.
			foreach (string card in ((string)a_objJSON["cards"]).Split(','))
			{
				int cardId;
				if (int.TryParse(card, out cardId))
				{
					m_lstSpecificCards.Add(cardId);
				}
			}
		}
		m_iSilverCost = ReadInt(a_objJSON, "silverCost", 0);
		m_iGoldCost = ReadInt(a_objJSON, "goldCost", 0);
		long time;
		// A missing or unparsable time becomes 0, which GetStartTime treats as no start.
		m_lStartTime = (a_objJSON.ContainsKey("start") && long.TryParse((string)a_objJSON["start"], out time)) ? time : 0;
		m_lEndTime = (a_objJSON.ContainsKey("end") && long.TryParse((string)a_objJSON["end"], out time)) ? time : 0;
		m_lstRewards = new List<CEventLeaderBoardRewards>();
		if (a_objJSON.ContainsKey("lbRewards"))
		{
			JSON rewards = a_objJSON["lbRewards"];
			for (int i = 0; i < rewards.Count; i++)
			{
				CEventLeaderBoardRewards reward = new CEventLeaderBoardRewards();
				reward.m_iFromRank = ReadInt(rewards[i], "from", 0);
				reward.m_iToRank = ReadInt(rewards[i], "to", 0);
				// Every row gets both a silver and a gold entry with probability 1, even when the
				// amount is 0.
				reward.m_Rewards.AddCurrency(GameCurrency.SILVER, ReadInt(rewards[i], "silver", 0), 1f);
				reward.m_Rewards.AddCurrency(GameCurrency.GOLD, ReadInt(rewards[i], "gold", 0), 1f);
				m_lstRewards.Add(reward);
			}
		}
	}

	public int GetId()
	{
		return m_iId;
	}

	/// <summary>
	/// The new modifier hides object.GetType, so only calls through a CEventBase-typed reference
	/// return this int. Calls through an object reference still return the System.Type.
	/// </summary>
	public new int GetType()
	{
		return m_iType;
	}

	public int GetMinTier()
	{
		return m_iMinTier;
	}

	public int GetMaxTier()
	{
		return m_iMaxTier;
	}

	public List<int> GetSpecificCards()
	{
		return m_lstSpecificCards;
	}

	public int GetCost(GameCurrency a_eCurrency)
	{
		// Any currency other than GOLD returns the silver cost.
		return a_eCurrency == GameCurrency.GOLD ? m_iGoldCost : m_iSilverCost;
	}

	/// <summary>
	/// Null when the event has no start time.
	/// </summary>
	public DateTime? GetStartTime()
	{
		if (m_lStartTime <= 0)
		{
			return null;
		}
		return DateTime.UnixEpoch.AddSeconds(m_lStartTime);
	}

	/// <summary>
	/// There is no zero check here, so an end of 0 returns the epoch itself.
	/// </summary>
	public DateTime GetEndTime()
	{
		return DateTime.UnixEpoch.AddSeconds(m_lEndTime);
	}

	public string GetLeaderBoardName()
	{
		return m_strLeaderBoardName;
	}

	public LeaderBoardType GetLeaderBoardType()
	{
		return m_eLeaderBoardType;
	}

	public CEventLeaderBoardData GetLeaderboardData()
	{
		return new CEventLeaderBoardData(m_strLeaderBoardName, m_eLeaderBoardType);
	}

	public CEventLeaderBoardRewards GetRewards(int a_iIndex)
	{
		// An out-of-range index returns null instead of throwing.
		if (a_iIndex < 0 || a_iIndex >= m_lstRewards.Count)
		{
			return null;
		}
		return m_lstRewards[a_iIndex];
	}

	public int GetRewardsCount()
	{
		return m_lstRewards.Count;
	}

	/// <summary>
	/// The rewards a win of the given kind can pay, with the payouts and card chances the rewards
	/// handler sets.
	/// </summary>
	public CEventRewards GetEventRewards(eEventRewardsTypes a_eType, int a_iNthWinCount)
	{
		// A fresh bundle is built on every call, holding only the currencies and card the handler
		// allows for this win type.
		CEventRewards rewards = new CEventRewards();
		int amount;
		if (CRewardsHandler.IsCurrencyRewardPossible(a_eType, GameCurrency.SILVER, out amount))
		{
			rewards.AddCurrency(GameCurrency.SILVER, amount, 1f);
		}
		if (CRewardsHandler.IsCurrencyRewardPossible(a_eType, GameCurrency.GOLD, out amount))
		{
			rewards.AddCurrency(GameCurrency.GOLD, amount, 1f);
		}
		int cardId;
		int level;
		if (CRewardsHandler.IsCardRewardPossible(a_eType, -1, out cardId, out level))
		{
			rewards.SetMiscItems(new RewardCards(1, 1f, -1, -1, -1, cardId, level));
		}
		return rewards;
	}
}
