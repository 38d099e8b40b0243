/*
 * Holds the featured player offer data. Both Load and LoadCallBack build it through
 * ConstructorMethod_JSON and the JSON constructor, then store it in the shared static instance,
 * which they receive by ref. The constructor parses the "players" array into
 * SuperStarOfTheDayCardsDetails and reads the header, subheader, disclaimer and refresh strings.
 * It also sets CGameSettings.isSuperStarOfTheDayValues. GetPopPopUpTimimg separately decides from
 * a saved PlayerPrefs time whether the popup is due.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class CSuperStarOfTheDayValue : MasterBase {

	private string m_headerText;
	private string m_subHeaderText;
	private string m_disclaimerText;
	private string m_refreshTime;
	private string m_tier;
	private List<SuperStarOfTheDayCardsDetails> m_cardsDetails;
	
	/// <summary>
	/// LoadData and LoadDataCallBack copy this into the base field before loading, so the base
	/// class and PostLoadData work with featuredPlayersData.
	/// </summary>
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.featuredPlayersData;
	
	[NonSerialized]
	private static CSuperStarOfTheDayValue m_objCSuperStarOfTheDayValue = null;

	public CSuperStarOfTheDayValue()
	{
		m_masterType = MasterBase.EMasterType.featuredPlayersData;	
		// m_iVersion is set to -1 in both constructors.
		m_iVersion = -1;
	}	
	
	public CSuperStarOfTheDayValue(JSON a_objJSON)
	{
		m_masterType = MasterBase.EMasterType.featuredPlayersData;
		
		// When offline, nothing is parsed. The card list and text fields stay null, m_iVersion is
		// not assigned here, and the CGameSettings flag is left unchanged.
		if (Singleton<NetworkManager>.Instance.IsOnline)
		{
			JSON playersJson =  a_objJSON ["players"];
			m_cardsDetails = new List<SuperStarOfTheDayCardsDetails>();
			m_cardsDetails.Clear();
			for(int i = 0;i<playersJson.Count;i++)
			{
				SuperStarOfTheDayCardsDetails tempCardsDetails = new SuperStarOfTheDayCardsDetails();
				tempCardsDetails.country = (string)playersJson[i]["country"];
				// Player ids and prices arrive as strings and are converted with int.Parse, which
				// throws on text that is not a number.
				tempCardsDetails.playerId = int.Parse((string)playersJson[i]["playerId"]);
				tempCardsDetails.tier = (string)playersJson[i]["tier"];
				tempCardsDetails.discountPrice = int.Parse((string)playersJson[i]["discountPrice"]);
				tempCardsDetails.originalPrice = int.Parse((string)playersJson[i]["originalPrice"]);
				tempCardsDetails.tier = (string)playersJson[i]["tier"];
				m_cardsDetails.Add(tempCardsDetails);
			}
			
			m_iVersion = -1;
			m_refreshTime = (string)a_objJSON["refreshDate"];
			m_subHeaderText = (string)a_objJSON["subHeaderText"];
			m_disclaimerText = (string)a_objJSON["disclaimerText"];
			m_headerText = (string)a_objJSON["headerText"];
			CGameSettings.isSuperStarOfTheDayValues = true;
		}
	}
	

	protected override string ResourceName 
	{ 
		get 
		{ 
			return "featuredPlayersData";
		} 
	}

	public string HeaderText
	{
		get 
		{
			return m_headerText;
		}
	}	
	
	
	public string SubHeaderText
	{
		get 
		{
			return m_subHeaderText;
		}
	}
	
	public string DisclaimerText
	{
		get 
		{
			return m_disclaimerText;
		}
	}
	
	public string RefreshTime
	{
		get 
		{
			return m_refreshTime;
		}
	}

	public string Tier
	{
		get 
		{
			return m_tier;
		}
	}
	
	public List<SuperStarOfTheDayCardsDetails> CardsDetails
	{
		get 
		{
			return m_cardsDetails;
		}
	}
	
	public CSuperStarOfTheDayValue ConstructorMethod_JSON (JSON a_objJSON)
	{
		return new CSuperStarOfTheDayValue(a_objJSON);
	}	

	#region MasterDATA Methods
	/// <summary>
	/// Lazily creates an empty instance through the parameterless constructor, which sets version
	/// -1. Load and LoadCallBack can replace it through the ref argument.
	/// </summary>
	public static CSuperStarOfTheDayValue Instance
	{
		get 
		{
			if (m_objCSuperStarOfTheDayValue == null) 
			{
				m_objCSuperStarOfTheDayValue = new CSuperStarOfTheDayValue();
			}
			
			return m_objCSuperStarOfTheDayValue;
		}
	}
	
	protected override void LoadFromServer ()
	{
		Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadFeaturedPlayersData, "featuredPlayersData");
	}


	
	public override void LoadData ()
	{
		base.m_masterType = m_masterType;
		this.Load<CSuperStarOfTheDayValue> (ref m_objCSuperStarOfTheDayValue, VersionData.Instance.FeaturedPlayersDataVersion, ConstructorMethod_JSON);
	}
	
	public override void LoadDataCallBack (string a_strData)
	{
		base.m_masterType = m_masterType;
		this.LoadCallBack<CSuperStarOfTheDayValue> (a_strData, ref m_objCSuperStarOfTheDayValue, ConstructorMethod_JSON);
	}
	
	protected override void PostLoadData()
	{
		CGameFSM.Instance.LoadMaster_PostLoad (m_masterType);
	}
	#endregion 
	

	/// <summary>
	/// Returns true when the saved time string is missing or cannot be parsed, or when at least
	/// 43200 seconds (12 hours) have passed. The current UTC time is compared with the parsed
	/// value. For example, a time saved 11 hours ago gives false, and 13 hours ago gives true.
	/// </summary>
	public bool GetPopPopUpTimimg()
	{

		DateTime oldDate = new DateTime();
		bool tryParse  = DateTime.TryParse (PlayerPrefs.GetString ("SOTDTimeSpane"), out oldDate);
		if (!tryParse) {
			return true;
		}
		DateTime newDate = System.DateTime.Now.ToUniversalTime ();

		TimeSpan differenceTimeSpane = newDate - oldDate;
		if(differenceTimeSpane.TotalSeconds >= 43200)
		{
			return true;
		}
		return false;
	}

}

/// <summary>
/// One entry per element of the JSON "players" array. Both prices are stored as parsed integers.
/// </summary>
[Serializable]
public class SuperStarOfTheDayCardsDetails{
	
	public int discountPrice;
	
	public int originalPrice;
	
	public string country;
	
	public int playerId;
	
	public string tier;
}
