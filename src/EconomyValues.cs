/*
 * Holds the game's economy table: in-app currency amounts, card pack costs and per-pack
 * probabilities, training times and costs, card buy and sell values, inventory slot costs, and the
 * coefficients of two formulas. Values come either from built-in defaults in the parameterless
 * constructor or from a JSON object whose array fields arrive as comma-separated strings, and both
 * paths multiply training times by 60. LoadData and LoadDataCallBack hand the shared static
 * instance to MasterBase's Load helpers. PostLoadData then updates the masters-loaded flag, raises
 * EconomyLoaded and reports to CGameFSM. Most members are read-only accessors over those arrays.
 */
using UnityEngine;
using System.Linq;

using System;
using System.IO;
using System.Xml.Schema;

[System.Serializable]
/*! \ingroup MasterData
 * File containing EconomyValues information received from storage.
 */
public class EconomyValues : MasterBase
{
    #region Variables

    public delegate void DelEconomyLoaded();              /*!< The deleconomy loaded. */

    /// <summary>
    /// Raised from PostLoadData before CGameFSM is notified; it belongs to whichever instance runs
    /// PostLoadData, and the ref passed to Load lets the static instance be replaced.
    /// </summary>
    public event DelEconomyLoaded EconomyLoaded;          /*!< Event queue for all listeners interested in EconomyLoaded events. */

    [NonSerialized]
    static EconomyValues      m_objEconomyValues;         /*!< The singleton instance. */

    int[] m_inAppGold;                                    /*!< The in application gold. */
    int[] m_inAppSilver;                                  /*!< The in application silver. */

    int[] m_cardPackCost;                                 /*!< The card pack cost. */
    int[] m_probSilverCardPack;                           /*!< The probability silver card pack. */
    int[] m_probGoldCardPack;                             /*!< The probability gold card pack. */
    int[] m_probPlatinumCardPack;                         /*!< The probability platinum card pack. */
    int[] m_probLegendaryCardPack;                        /*!< The probability legendary card pack. */

    int[] m_FirstElevenIDS;                               /*!< The first 11 card ids. */

    /// <summary>
    /// Coefficient, then exponent, for GetPlayerLevel; at least two entries are needed.
    /// </summary>
    double[] m_xpPts;                                     /*!< The xp pts. */

    /// <summary>
    /// Multiplied by 60 in both constructors, so the default 10 is held as 600 and the trailing 0
    /// stays 0.
    /// </summary>
    int[] m_trainTime;                                    /*!< The train time. */
    /// <summary>
    /// Six polynomial coefficients, highest power first, used by GetGoldDeviation; fewer than six
    /// make it throw IndexOutOfRangeException.
    /// </summary>
    double[] m_devGoldCost;                               /*!< The development gold cost. */

    int[] m_cardBuyValue;                                 /*!< The card buy value. */
    int[] m_cardSellValue;                                /*!< The card sell value. */
    int[] m_costToTrain;                                  /*!< The cost to train. */

    /// <summary>
    /// Set only by the JSON constructor; the default constructor leaves the initial dust and gold
    /// values at 0.
    /// </summary>
    int m_initialDustValue;                               /*!< The initial dust value. */
    int m_initialGoldValue;                               /*!< The initial gold value. */

    int[] m_objReward;                                    /*!< The object reward. */
    int m_initInvSlots;                                   /*!< The initialize inventory slots. */
    int[] m_invSlotCosts;                                 /*!< The inventory slot costs. */

    int[] m_CardPackUnlockLevel;                          /*!< The m_ card pack unlock level. */
    int[] m_multiplayerRandomWaitValue;                   /*!< The multiplayer random wait value. */

    /// <summary>
    /// Hides the inherited field of the same name; the constructors assign only this one, so
    /// LoadData and LoadDataCallBack copy it into base.m_masterType.
    /// </summary>
    protected MasterBase.EMasterType      m_masterType = MasterBase.EMasterType.Economy;        /*!< The m_master type. */

    /// <summary>
    /// Neither constructor assigns this, so it reads 0 until the MaxTeams setter is used.
    /// </summary>
    int m_maxTeams;                                 /*!< The development maximum teams. */

    #endregion
    /*! 
     \internal Default constructor.
     * Called when:
     \li No data in storage.
     \li First time call to the object.
    \endinternal */
    public EconomyValues()
    {
        m_masterType = MasterBase.EMasterType.Economy;
        m_iVersion = 1;

        // Built-in defaults for an instance created before any stored or downloaded table is
        // loaded.
        m_inAppGold = new int[] { 500, 1200, 3250, 7000, 16000 };
        m_inAppSilver = new int[] { 2100, 5000, 14000, 63000 };

        m_cardPackCost = new int[] { 200, 300, 400, 600 };
        m_probSilverCardPack = new int[] { 60, 30, 10, 0, 0 };
        m_probGoldCardPack = new int[] { 25, 35, 25, 10, 5 };
        m_probPlatinumCardPack = new int[] { 0, 30, 35, 20, 5 };
        m_probLegendaryCardPack = new int[] { 0, 20, 40, 30, 10 };

        m_xpPts = new double[]{0.10960000008344650000,0.53519999980926510000};
        m_trainTime = new int[] { 10, 40, 120, 210, 360, 720, 1050, 1500, 2400, 3000, 3600, 4500, 5400, 6000, 0 };
        m_devGoldCost = new double[] { 0.00000000000000000000, 0.00000000000000000000, 0.00000000200000000000, -0.00003000000000000000, 0.2985, 20.53500000000000000000 };

        m_cardBuyValue = new int[] { 250, 750, 2000, 5000, 10000 };
        m_cardSellValue = new int[] { 40, 40, 40, 120, 120, 120, 300, 300, 300, 600, 600, 600, 1200, 1200, 1200 };
        m_costToTrain = new int[] { 25, 50, 0, 75, 100, 0, 150, 300, 0, 400, 500, 0, 750, 1000, 0 };
        m_initInvSlots = 25;
        m_invSlotCosts = new int[] { 200, 300, 450, 675, 1000, 1500, 2200, 3500 };

        m_CardPackUnlockLevel = new int[] { 0, 5, 10, 20, 0 };

        m_objReward = new int[] { 100, 125, 150 };

        m_FirstElevenIDS = new int[] { 5002, 4008, 8012, 8004, 13012, 7012, 12006, 6014, 1001, 13008, 2009 };

        // Scales every training time by 60; the JSON constructor does the same, so values from
        // either source end up in the same unit.
        for (int i = 0; i < m_trainTime.Length; i++ )
        {
            m_trainTime[i] = m_trainTime[i] * 60;
        }
    }

    /*! 
     \internal JSON constructor.
     * Called when:
     \li Data is there in storage (local or network).
    \endinternal */
    public EconomyValues(JSON a_objJSON)
    {
        m_masterType = MasterBase.EMasterType.Economy;

        m_iVersion = int.Parse(a_objJSON["ver"]);

        // Each array field is a quoted comma-separated string: quotes are stripped, the text is
        // split on commas and each piece is converted, so "500,1200" gives {500, 1200}. An empty
        // field or a stray comma leaves an empty piece, and Convert.ToInt32 throws FormatException
        // on it.
        m_inAppGold = a_objJSON["inAppGold"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray();
        m_inAppSilver = a_objJSON["inAppSilver"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray();

        m_cardPackCost = a_objJSON["cardPackCost"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray();
        m_probSilverCardPack = a_objJSON["probSilverCardPack"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;
        m_probGoldCardPack = a_objJSON["probGoldCardPack"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;
        m_probPlatinumCardPack = a_objJSON["probPlatinumCardPack"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;
        m_probLegendaryCardPack = a_objJSON["probLegendaryCardPack"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;

        // Doubles are parsed with InvariantCulture, so a dot decimal such as 0.5352 reads the same
        // under every device locale; the integer fields use Convert.ToInt32 without a culture.
        m_xpPts = a_objJSON["xpPts"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); ;
        m_trainTime = a_objJSON["trainTime"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;
        m_devGoldCost = a_objJSON["devGoldCost"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); ;

        m_cardBuyValue = a_objJSON["cardBuyValue"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;
        m_cardSellValue = a_objJSON["cardSellValue"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;
        m_costToTrain = a_objJSON["costToTrain"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;

        // Single values are plain strings read with int.Parse, which throws on empty or
        // non-numeric text.
        m_initInvSlots = int.Parse(a_objJSON["initInvSlots"]);
        m_invSlotCosts = a_objJSON["invSlotCosts"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;

        m_initialGoldValue = int.Parse(a_objJSON["initGold"]);
        m_initialDustValue =  int.Parse(a_objJSON["initDust"]);
        m_CardPackUnlockLevel = a_objJSON["cardPackUnlockLevel"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray();

        m_objReward = a_objJSON["objReward"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray(); ;

        // Guarded because splitting an empty string gives one empty piece that would fail to
        // convert; when the field is empty, this constructor never sets FirstElevenIDS, so it
        // stays null rather than taking the defaults.
        if ((string)a_objJSON["firstEleven"] != string.Empty)
        {
            m_FirstElevenIDS = a_objJSON["firstEleven"].ToString().Replace("\"", string.Empty).Split(',').Select(s => System.Convert.ToInt32(s)).ToArray();
        }

        // Same 60-times scaling as the default constructor, applied to the downloaded values.
        for (int i = 0; i < m_trainTime.Length; i++)
        {
            m_trainTime[i] = m_trainTime[i] * 60;
        }
    }
    #region Functions
    protected override string ResourceName
    {
        get { return "EconomyMaster"; }
    }

    public int[] InAppGold
    { get { return m_inAppGold; } }

    public int[] InAppSilver
    { get { return m_inAppSilver; } }

    public int[] CardPackCost
    { get { return m_cardPackCost; } }

    public int[] FirstElevenIDS
    { get { return m_FirstElevenIDS; } }

    /*! \internal Forward delegate method for conversion 
     *  Initializes JSON data object. 
      Called when:
     \li Data is there in storage (local or network).
    \endinternal */
    public EconomyValues ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new EconomyValues(a_objJSON);
    }

    /// <summary>
    /// Maps a pack type to its probability array; any value other than silver, gold or platinum,
    /// including out-of-range numbers, gets the legendary array. The stored array itself is
    /// returned, so changing it changes the table.
    /// </summary>
    public int[] ProbabilityForCardPack(int a_CardPackType)
    {
        switch (a_CardPackType)
        {
            case ((int)CARD_PACK_TYPE.SILVER) :
                return m_probSilverCardPack;

            case ((int)CARD_PACK_TYPE.GOLD):
                return m_probGoldCardPack;

            case ((int)CARD_PACK_TYPE.PLATINUM):
                return m_probPlatinumCardPack;

            default :
                return m_probLegendaryCardPack;
        }
    }

    public float GetPlayerLevel(int a_PlayerXP)
    {
        // Computes coefficient × XP^exponent in float; with the defaults 0.1096 and 0.5352, 100 XP
        // gives about 0.1096 × 11.76 ≈ 1.29. The result is not rounded, and 0 XP gives 0.
        float fDevLevel = (float)(m_xpPts[0] * Mathf.Pow((float)a_PlayerXP, (float)m_xpPts[1]));

        return fDevLevel;
    }

    public int[] TrainTime
    {
        get { return m_trainTime; }
    }

    public int GetGoldDeviation(long a_lTimeLeftInMinutes)
    {
        // Evaluates c0·t^5 + c1·t^4 + … + c5 with t as a float and truncates toward zero on the
        // int cast; with the defaults, t = 10 gives 0.000002 − 0.003 + 2.985 + 20.535 ≈ 23.517,
        // returned as 23, and t = 0 returns 20.
        int nBookGoldCost = (int)(m_devGoldCost[0] * Mathf.Pow(a_lTimeLeftInMinutes, 5) + m_devGoldCost[1] * Mathf.Pow(a_lTimeLeftInMinutes, 4)
            + m_devGoldCost[2] * Mathf.Pow(a_lTimeLeftInMinutes, 3) + m_devGoldCost[3] * Mathf.Pow(a_lTimeLeftInMinutes, 2) + m_devGoldCost[4] * Mathf.Pow(a_lTimeLeftInMinutes, 1)
            + m_devGoldCost[5] * Mathf.Pow(a_lTimeLeftInMinutes, 0));

        return nBookGoldCost;
    }

    public int[] CardBuyValue
    {
        get { return m_cardBuyValue; }
    }

    public int[] CardSellValue
    {
        get { return m_cardSellValue; }
    }

    public int[] CostToTrain
    {
        get { return m_costToTrain; }
    }

    public int InitialDustValue
    {
        get{ return m_initialDustValue;}
    }

    public int InitialGoldValue
    {
        get { return m_initialGoldValue; }
    }

    public int InitialInvSlots
    { get { return m_initInvSlots; } }

    public int[] InvSlotCosts
    {
        get { return m_invSlotCosts; }
    }

    public int[] CardPackUnlockLevel
    { get {return m_CardPackUnlockLevel;} }

    public int[] MultiplayerRandomWaitValue
    {
        get { return m_multiplayerRandomWaitValue; }
    }

    public int MaxTeams
    {
        get { return m_maxTeams; }
        set { m_maxTeams = value; }
    }
    #endregion

    #region GetterSetter
    /*! \internal \property Property for publicly accesing instance of singleton. \endinternal */
    public static EconomyValues Instance
    {
        get
        {
            // Created lazily with the defaults; Load and LoadCallBack take the field by ref, so a
            // loaded table may replace this object and cached references can go stale.
            if (m_objEconomyValues == null)
            {
                m_objEconomyValues = new EconomyValues();
            }
            return m_objEconomyValues;
        }
    }

    /*! \internal Forward delegate method for loading from server. Will load Economy data */
    protected override void LoadFromServer()
    {
        // Requests the economy table from StorageManager, passing the key of its stored version.
        Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadMasterEconomyData, StorageManager.KEY_ECONOMYMASTER_VERSION);
    }

    /*! \internal Forward delegate method data loading. */
    /*! \endinternal */
    public override void LoadData()
    {
        // Copied first so MasterBase code working through the inherited field sees Economy rather
        // than that field's own value.
        base.m_masterType = m_masterType;
        Load<EconomyValues>(ref m_objEconomyValues, VersionData.Instance.EconomyDataVersion, ConstructorMethod_JSON);
    }

    /*! \internal Forward delegate method data loading. */
    public override void LoadDataCallBack(string a_strData)
    {
        base.m_masterType = m_masterType;
        LoadCallBack<EconomyValues>(a_strData, ref m_objEconomyValues, ConstructorMethod_JSON);
    }

    /*! \internal Forward delegate method for data loading. */
    /*! \endinternal */
    protected override void PostLoadData()
    {
        DebugUtils.Log("PostEconomyDataLoad");
        // Stays true only if it was already true and the server's economy version equals the
        // loaded table's; once it is false, this line never sets it back to true.
        Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce = Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce && VersionData.Instance.EconomyDataVersion == EconomyValues.Instance.Version;
        // Listeners run before CGameFSM hears of the load, so they see the new values first; the
        // null check covers the case of no subscribers.
        if (EconomyLoaded != null)
            EconomyLoaded();

        DebugUtils.Log("EconomyData version: " + Version);
        // Reports completion using this class's own Economy type field.
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }
    #endregion
}
