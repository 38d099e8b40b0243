/*
 * Describes one player card: base stats, per-level growth factors, prices and appearance model
 * indices. A card is built in one of three ways: from server JSON with short keys, as a copy of
 * another card that can be moved to a new level, or blank through Initialise. Read-only properties
 * derive tier, current stats and prices from the levels each time they are read, so a level change
 * updates every derived value at once. Prices are looked up in EconomyValues tables through the
 * CMasterTables singleton. The selection and catalog flags are runtime state and are not loaded
 * from JSON.
 */
using System;

[Serializable]
public class CPlayerData
{
	// data for each player
	public int m_Id;
	public int m_CurrentBattingLevel;
	public int m_CurrentBowlingLevel;
	
	public int m_BattingLevel;
	public int	m_BowlingLevel;
	public int 	m_WCBattingLevel; 
	public int 	m_WCBowlingLevel;
	
	public string m_PlayerName;
	public string m_DisplayName;
	
	public string m_PlayerImageSmall;
	public string m_PlayerImageLarge;
	
	public int 	m_TeamId;
	public string m_TeamName;
	
	public int 	m_BattingPower;
	public int 	m_BattingAccuracy;
	public int 	m_BattingAbility;
	public int 	m_BattingElevation;
	
	public int 	m_BowlingPower;
	public int 	m_BowlingAccuracy;
	public int 	m_BowlingAbility;
	
	public int 	m_FieldingRunningSpeed;
	public int 	m_FieldingDexterity;
	public int 	m_FieldingCatching;
	public int 	m_FieldingThrowing;

	public float 	m_BattingPowerFactor;
	public float 	m_BattingAccuracyFactor;
	public float 	m_BattingAbilityFactor;
	public float 	m_BattingElevationFactor;
	
	public float 	m_BowlingPowerFactor;
	public float 	m_BowlingAccuracyFactor;
	public float 	m_BowlingAbilityFactor;
	
	public float 	m_FieldingRunningSpeedFactor;
	public float 	m_FieldingDexterityFactor;
	public float 	m_FieldingCatchingFactor;
	public float 	m_FieldingThrowingFactor;
	
	public string SpecialPower;
	public int 	 m_PlayerType;
	
	public string 	m_PlayerTypeIcon;
	public int 		m_PlayerBowlerType;
	public int 		m_PlayerHand;
	
	public int	m_BuyValueBase;
	public float m_BuyValueFactor;
	public int	m_BuyCurrencyType;
	
	public int 	m_SellValueBase;
	public float m_SellValueFactor;
	public int	m_SellCurrencyType;
	
	public int m_HeadModel;
	public int m_HairModel;
	public int m_BeardModel;
	public int m_BatModel;
	public int m_BodyModel;
	public int m_GlovesModel;
	public int m_PadModel;
	public int m_ShoeModel;
	public int m_LogoModel;
	public int m_ProgressionModel;
	public int m_HelmetModel;
	public int m_GogglesModel;
	public int m_CapModel;
	public int m_FielderHairModel;

	/// <summary>
	/// Runtime UI selection flag; it is neither read from JSON nor copied by the copy constructor.
	/// </summary>
	private bool m_IsThisCardSelected = false;

	/// <summary>
	/// Catalog membership flag, false by default. The filtered cases of GetPlayerDataList keep only
	/// cards where it is true.
	/// </summary>
	private bool m_PartOfCatalog = false;

	public CPlayerData()
	{
		// A blank card starts with zero numbers and null strings through Initialise.
		Initialise();
	}
	
	public CPlayerData(JSON a_jsonObj)
	{
		// Each required key goes through Int32.Parse or float.Parse, so a missing or non-numeric
		// value throws and no card is built.
		m_Id = System.Int32.Parse((string)a_jsonObj["pid"]);
		m_BattingLevel = System.Int32.Parse((string)a_jsonObj["btlvl"]);
		m_BowlingLevel = System.Int32.Parse((string)a_jsonObj["bolvl"]);
		// The two WC levels are optional. An empty string skips parsing and leaves the field at
		// its default of 0.
		if ((string)a_jsonObj["wcbtlvl"] != string.Empty)
		{
			m_WCBattingLevel = System.Int32.Parse((string)a_jsonObj["wcbtlvl"]);
		}
		if ((string)a_jsonObj["wcbolvl"] != string.Empty)
		{
			m_WCBowlingLevel = System.Int32.Parse((string)a_jsonObj["wcbolvl"]);
		}
		m_PlayerName = (string)a_jsonObj["pn"];
		m_DisplayName = (string)a_jsonObj["pdspn"];
		// Image paths, team name and type icon are not taken from the JSON and start empty.
		m_PlayerImageSmall = string.Empty;
		m_PlayerImageLarge = string.Empty;
		
		// The team id is the value that the Team, TeamUnique and TeamTier filters compare.
		m_TeamId = System.Int32.Parse((string)a_jsonObj["tid"]);
		m_TeamName = string.Empty;
		m_BattingPower = System.Int32.Parse((string)a_jsonObj["btpow"]);
		m_BattingAccuracy = System.Int32.Parse((string)a_jsonObj["btacc"]);
		m_BattingAbility = System.Int32.Parse((string)a_jsonObj["btabi"]);
		m_BattingElevation = System.Int32.Parse((string)a_jsonObj["btele"]);
		m_BowlingPower = System.Int32.Parse((string)a_jsonObj["bopow"]);
		m_BowlingAccuracy = System.Int32.Parse((string)a_jsonObj["boacc"]);
		m_BowlingAbility = System.Int32.Parse((string)a_jsonObj["boabi"]);
		m_FieldingRunningSpeed = System.Int32.Parse((string)a_jsonObj["fspd"]);
		m_FieldingDexterity = System.Int32.Parse((string)a_jsonObj["fdex"]);
		m_FieldingCatching = System.Int32.Parse((string)a_jsonObj["fctch"]);
		m_FieldingThrowing = System.Int32.Parse((string)a_jsonObj["fthr"]);

		// These factors are multiplied by a level and added to the base stats in the derived
		// properties below.
		m_BattingPowerFactor = float.Parse((string)a_jsonObj["btpowf"]);
		m_BattingAccuracyFactor = float.Parse((string)a_jsonObj["btaccf"]);
		m_BattingAbilityFactor = float.Parse((string)a_jsonObj["btabif"]);
		m_BattingElevationFactor = float.Parse((string)a_jsonObj["btelef"]);
		m_BowlingPowerFactor = float.Parse((string)a_jsonObj["bopowf"]);
		m_BowlingAccuracyFactor = float.Parse((string)a_jsonObj["boaccf"]);
		m_BowlingAbilityFactor = float.Parse((string)a_jsonObj["boabif"]);
		m_FieldingRunningSpeedFactor = float.Parse((string)a_jsonObj["fspdf"]);
		m_FieldingDexterityFactor = float.Parse((string)a_jsonObj["fdexf"]);
		m_FieldingCatchingFactor = float.Parse((string)a_jsonObj["fctchf"]);
		m_FieldingThrowingFactor = float.Parse((string)a_jsonObj["fthrf"]);

		SpecialPower = (string)a_jsonObj["spl"];
		// The player type decides which discipline CurrentLevel, CurrentPower, CurrentAccuracy and
		// CurrentAbility read; the value 1 selects bowling.
		m_PlayerType = System.Int32.Parse((string)a_jsonObj["ptyp"]);
		m_PlayerTypeIcon = string.Empty;
		// Bowler type and hand are matched by the third and fourth arguments of the TeamTier
		// filter.
		m_PlayerBowlerType = System.Int32.Parse((string)a_jsonObj["botyp"]);
		m_PlayerHand = System.Int32.Parse((string)a_jsonObj["hnd"]);

		// Buy and sell bases, factors and currency types are stored, but CurrentBuyPrice and
		// CurrentSellPrice read EconomyValues tables instead.
		m_BuyValueBase = System.Int32.Parse((string)a_jsonObj["bval"]);
		m_BuyValueFactor = float.Parse((string)a_jsonObj["bvalf"]);
		m_BuyCurrencyType = System.Int32.Parse((string)a_jsonObj["bcur"]);
		m_SellValueBase = System.Int32.Parse((string)a_jsonObj["sval"]);
		m_SellValueFactor = float.Parse((string)a_jsonObj["svalf"]);
		m_SellCurrencyType = System.Int32.Parse((string)a_jsonObj["scur"]);

		// Appearance model indices, each read as an integer from its own key.
		m_HeadModel = System.Int32.Parse((string)a_jsonObj["head"]);
		m_HairModel = System.Int32.Parse((string)a_jsonObj["hair"]);
		m_BeardModel = System.Int32.Parse((string)a_jsonObj["beard"]);
		m_BatModel = System.Int32.Parse((string)a_jsonObj["bat"]);
		m_BodyModel = System.Int32.Parse((string)a_jsonObj["body"]);
		m_GlovesModel = System.Int32.Parse((string)a_jsonObj["glove"]);
		m_PadModel = System.Int32.Parse((string)a_jsonObj["pad"]);
		m_ShoeModel = System.Int32.Parse((string)a_jsonObj["shoe"]);
		m_LogoModel = System.Int32.Parse((string)a_jsonObj["logo"]);
		m_ProgressionModel = System.Int32.Parse((string)a_jsonObj["pro"]);
		m_HelmetModel = System.Int32.Parse((string)a_jsonObj["hel"]);
		m_GogglesModel = System.Int32.Parse((string)a_jsonObj["gog"]);
		m_CapModel = System.Int32.Parse((string)a_jsonObj["cap"]);
		m_FielderHairModel = System.Int32.Parse((string)a_jsonObj["fhair"]);
	}

	/// <summary>
	/// Copies every data field of a_Data. When a_level is not -1, it also moves the card to that
	/// level while keeping the gap between the batting and bowling levels.
	/// </summary>
	public CPlayerData(CPlayerData a_Data, int a_level = -1)
	{
		m_Id = a_Data.m_Id;

		m_BattingLevel = a_Data.m_BattingLevel;
		m_BowlingLevel = a_Data.m_BowlingLevel;
		m_WCBattingLevel = a_Data.m_WCBattingLevel;
		m_WCBowlingLevel = a_Data.m_WCBowlingLevel;
		m_PlayerName = a_Data.m_PlayerName;
		m_DisplayName = a_Data.m_DisplayName;
		m_PlayerImageSmall = a_Data.m_PlayerImageSmall;
		m_PlayerImageLarge = a_Data.m_PlayerImageLarge;
		m_TeamId = a_Data.m_TeamId;
		m_TeamName = a_Data.m_TeamName;
		m_BattingPower = a_Data.m_BattingPower;
		m_BattingAccuracy = a_Data.m_BattingAccuracy;
		m_BattingAbility = a_Data.m_BattingAbility;
		m_BattingElevation = a_Data.m_BattingElevation;
		m_BowlingPower = a_Data.m_BowlingPower;
		m_BowlingAccuracy = a_Data.m_BowlingAccuracy;
		m_BowlingAbility = a_Data.m_BowlingAbility;
		m_FieldingRunningSpeed = a_Data.m_FieldingRunningSpeed;
		m_FieldingDexterity = a_Data.m_FieldingDexterity;
		m_FieldingCatching = a_Data.m_FieldingCatching;
		m_FieldingThrowing = a_Data.m_FieldingThrowing;
		m_BattingPowerFactor = a_Data.m_BattingPowerFactor;
		m_BattingAccuracyFactor = a_Data.m_BattingAccuracyFactor;
		m_BattingAbilityFactor = a_Data.m_BattingAbilityFactor;
		m_BattingElevationFactor = a_Data.m_BattingElevationFactor;
		m_BowlingPowerFactor = a_Data.m_BowlingPowerFactor;
		m_BowlingAccuracyFactor = a_Data.m_BowlingAccuracyFactor;
		m_BowlingAbilityFactor = a_Data.m_BowlingAbilityFactor;
		m_FieldingRunningSpeedFactor = a_Data.m_FieldingRunningSpeedFactor;
		m_FieldingDexterityFactor = a_Data.m_FieldingDexterityFactor;
		m_FieldingCatchingFactor = a_Data.m_FieldingCatchingFactor;
		m_FieldingThrowingFactor = a_Data.m_FieldingThrowingFactor;
		SpecialPower = a_Data.SpecialPower;
		m_PlayerType = a_Data.m_PlayerType;
		m_PlayerTypeIcon = a_Data.m_PlayerTypeIcon;
		m_PlayerBowlerType = a_Data.m_PlayerBowlerType;
		m_PlayerHand = a_Data.m_PlayerHand;
		m_BuyValueBase = a_Data.m_BuyValueBase;
		m_BuyValueFactor = a_Data.m_BuyValueFactor;
		m_BuyCurrencyType = a_Data.m_BuyCurrencyType;
		m_SellValueBase = a_Data.m_SellValueBase;
		m_SellValueFactor = a_Data.m_SellValueFactor;
		m_SellCurrencyType = a_Data.m_SellCurrencyType;
		m_HeadModel = a_Data.m_HeadModel;
		m_HairModel = a_Data.m_HairModel;
		m_BeardModel = a_Data.m_BeardModel;
		m_BatModel = a_Data.m_BatModel;
		m_BodyModel = a_Data.m_BodyModel;
		m_GlovesModel = a_Data.m_GlovesModel;
		m_PadModel = a_Data.m_PadModel;
		m_ShoeModel = a_Data.m_ShoeModel;
		m_LogoModel = a_Data.m_LogoModel;
		m_ProgressionModel = a_Data.m_ProgressionModel;
		m_HelmetModel = a_Data.m_HelmetModel;
		m_GogglesModel = a_Data.m_GogglesModel;
		m_CapModel = a_Data.m_CapModel;
		m_FielderHairModel = a_Data.m_FielderHairModel;

		if (a_level != -1)
		{
			// The higher level becomes a_level, and the other moves by the same amount. With
			// batting 7, bowling 4 and a_level 10, bowling becomes 4 + 3 = 7 and batting becomes
			// 10.
			if (m_BattingLevel > m_BowlingLevel)
			{
				m_BowlingLevel += a_level - m_BattingLevel;
				m_BattingLevel = a_level;
			}
			else
			{
				// Equal levels also land here and both become a_level. With batting 2, bowling 5
				// and a_level 8, batting becomes 2 + 3 = 5 and bowling becomes 8.
				m_BattingLevel += a_level - m_BowlingLevel;
				m_BowlingLevel = a_level;
			}
		}
	}

	/// <summary>
	/// Tier is the higher of the two levels divided by 3 with integer division. Levels 7 and 4 give
	/// 7 / 3 = 2, and levels 0 to 2 give tier 0.
	/// </summary>
	public int	m_Tier 						{ get{ return m_BattingLevel > m_BowlingLevel ? 
				(m_BattingLevel) / 3 : (m_BowlingLevel) / 3;}	
	}

	/// <summary>
	/// The higher of the two levels; every p_Current stat property scales by this one value.
	/// </summary>
	public int p_BaseLevel					{ get { return m_BattingLevel > m_BowlingLevel ? m_BattingLevel : m_BowlingLevel;}}
	/// <summary>
	/// Negative levels read as 0 here.
	/// </summary>
	public int 			p_CurrentBattingLevel 		{ get { return m_BattingLevel > 0 ? m_BattingLevel : 0;} }
	public int 			p_CurrentBowlingLevel 		{ get { return m_BowlingLevel > 0 ? m_BowlingLevel : 0;} }
	/// <summary>
	/// Each current stat is the base plus p_BaseLevel times its factor, truncated toward zero by
	/// the int cast. Power 40 with factor 1.5 at base level 5 gives 40 + 7.5 = 47.5, read as 47.
	/// </summary>
	public int			p_CurrentBattingPower 		{ get { return (int)(m_BattingPower + p_BaseLevel * m_BattingPowerFactor);} }
	public int			p_CurrentBattingAccuracy 	{ get { return (int)(m_BattingAccuracy + p_BaseLevel * m_BattingAccuracyFactor);} }
	public int			p_CurrentBattingAbility 	{ get { return (int)(m_BattingAbility + p_BaseLevel * m_BattingAbilityFactor);} }
	public int			p_CurrentBattingElevation 	{ get { return (int)(m_BattingElevation + p_BaseLevel * m_BattingElevationFactor);} }
	
	public int			p_CurrentBowlingPower 		{ get { return (int)(m_BowlingPower + p_BaseLevel * m_BowlingPowerFactor);} }
	public int			p_CurrentBowlingAccuracy 	{ get { return (int)(m_BowlingAccuracy + p_BaseLevel * m_BowlingAccuracyFactor);} }
	public int			p_CurrentBowlingAbility 	{ get { return (int)(m_BowlingAbility + p_BaseLevel * m_BowlingAbilityFactor);} }
	
	public int			p_CurrentFieldingRunningSpeed { get { return (int)(m_FieldingRunningSpeed + p_BaseLevel * m_FieldingRunningSpeedFactor);} }
	public int			p_CurrentFieldingDexterity 	{ get { return (int)(m_FieldingDexterity + p_BaseLevel * m_FieldingDexterityFactor);} }
	public int			p_CurrentFieldingCatching 	{ get { return (int)(m_FieldingCatching + p_BaseLevel * m_FieldingCatchingFactor);} }
	public int			p_CurrentFieldingThrowing 	{ get { return (int)(m_FieldingThrowing + p_BaseLevel * m_FieldingThrowingFactor);} }
	
	/// <summary>
	/// Type 1 reads the bowling level and bowling stats, and every other type reads batting. Unlike
	/// the p_Current properties, these scale by that discipline's own level, not by the higher one.
	/// </summary>
	public int CurrentLevel 	{ get{ return m_PlayerType == 1 ? m_BowlingLevel : m_BattingLevel;}}
	public int CurrentPower 	{ get{ return (int)(m_PlayerType == 1 ? (
					m_BowlingPower + m_BowlingLevel * m_BowlingPowerFactor) : (
					m_BattingPower + m_BattingLevel * m_BattingPowerFactor));}}
	public int CurrentAccuracy 	{ get{ return (int)(m_PlayerType == 1 ? (
					m_BowlingAccuracy + m_BowlingLevel * m_BowlingAccuracyFactor) : (
					m_BattingAccuracy + m_BattingLevel * m_BattingAccuracyFactor));}}
	public int CurrentAbility 	{ get{ return (int)(m_PlayerType == 1 ? (
					m_BowlingAbility + m_BowlingLevel * m_BowlingAbilityFactor) : (
					m_BattingAbility + m_BattingLevel * m_BattingAbilityFactor));}}
	/// <summary>
	/// Dexterity scales by the higher of the two levels, as p_BaseLevel does, whatever the player
	/// type.
	/// </summary>
	public int CurrentDexterity	{ get{ return (int)(m_FieldingDexterity + (m_BattingLevel > m_BowlingLevel ? 
									m_BattingLevel : m_BowlingLevel) * m_FieldingDexterityFactor);}}

	/// <summary>
	/// The strength sums add p_Current values, so each of their terms scales by p_BaseLevel.
	/// </summary>
	public int CurrentBattingStrength 	{ get{ return p_CurrentBattingPower + p_CurrentBattingAccuracy
																			+ p_CurrentBattingAbility + p_CurrentBattingElevation;}}
	public int CurrentBowlingStrength 	{ get{ return p_CurrentBowlingPower + p_CurrentBowlingAccuracy + p_CurrentBowlingAbility;}}
	public int CurrentFieldingStrength 	{ get{ return p_CurrentFieldingRunningSpeed + p_CurrentFieldingCatching
																			+ p_CurrentFieldingThrowing + p_CurrentFieldingDexterity;}}
	/// <summary>
	/// Adds three type-dependent values to dexterity. Those three follow that discipline's own
	/// level, while dexterity follows the higher level.
	/// </summary>
	public int CurrentTotal 	{ get{ return CurrentPower + CurrentAccuracy + CurrentAbility + CurrentDexterity;}}
	
	/// <summary>
	/// The buy price is indexed by m_Tier, so cards in the same tier share one buy price.
	/// </summary>
	public int CurrentBuyPrice	{ get { return Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardBuyValue[m_Tier]; } }
	
	/// <summary>
	/// The sell price is indexed by CurrentLevel. When the two levels differ, batting and bowling
	/// cards with the same levels therefore sell differently.
	/// </summary>
	public int CurrentSellPrice	{ get { return Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardSellValue[CurrentLevel]; } }

	public int CurrentPlayerType { get { return m_PlayerType; } }

	public bool IsThisCardSelected { get { return m_IsThisCardSelected; } set {m_IsThisCardSelected = value;} }

	/// <summary>
	/// Resets ids, levels, stats, factors, price fields and strings to 0 or null. The appearance
	/// model indices and the two flags are not touched.
	/// </summary>
	public void Initialise()
	{
		m_Id = 0;
		m_BattingLevel = 0;
		m_BowlingLevel = 0;
		m_WCBattingLevel = 0;
		m_WCBowlingLevel = 0;
		m_PlayerName = null;
		m_DisplayName = null;
		m_PlayerImageSmall = null;
		m_PlayerImageLarge = null;
		m_TeamId = 0;
		m_TeamName = null;
		m_BattingPower = 0;
		m_BattingAccuracy = 0;
		m_BattingAbility = 0;
		m_BattingElevation = 0;
		m_BowlingPower = 0;
		m_BowlingAccuracy = 0;
		m_BowlingAbility = 0;
		m_FieldingRunningSpeed = 0;
		m_FieldingDexterity = 0;
		m_FieldingCatching = 0;
		m_FieldingThrowing = 0;
		m_BattingPowerFactor = 0;
		m_BattingAccuracyFactor = 0;
		m_BattingAbilityFactor = 0;
		m_BattingElevationFactor = 0;
		m_BowlingPowerFactor = 0;
		m_BowlingAccuracyFactor = 0;
		m_BowlingAbilityFactor = 0;
		m_FieldingRunningSpeedFactor = 0;
		m_FieldingDexterityFactor = 0;
		m_FieldingCatchingFactor = 0;
		m_FieldingThrowingFactor = 0;
		SpecialPower = null;
		m_PlayerType = 0;
		m_PlayerTypeIcon = null;
		m_PlayerBowlerType = 0;
		m_PlayerHand = 0;
		m_BuyValueBase = 0;
		m_BuyValueFactor = 0;
		m_BuyCurrencyType = 0;
		m_SellValueBase = 0;
		m_SellValueFactor = 0;
		m_SellCurrencyType = 0;
	}

	/// <summary>
	/// Parses a_arg as an int. Any exception from int.Parse, including null input or a value out of
	/// int range, is logged and yields -99.
	/// </summary>
	public int GetIntValue(string a_arg)
	{
		int aValue = 0;
		
		try
		{
			aValue = int.Parse(a_arg);
		}
		catch (Exception ex)
		{
			aValue = -99; // Assign error value -99
			DebugUtils.Log("******** Error = " + ex.Message, 0, DebugCategory.ALL);
		}
		
		return aValue;
	}

	public bool IsPartOfCatalog
	{
		get
		{
			return m_PartOfCatalog;
		}
		set
		{
			m_PartOfCatalog = value;
		}
	}
}
