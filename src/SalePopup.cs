/*
 * Holds the sale popup configuration: header texts, a start and end time, display flags, a list of
 * Offer entries and a list of Modes, all parsed from a JSON object by the JSON constructor. The
 * static Instance and LastInstance each create an empty SalePopup on first access. LoadData
 * fetches from the server when a user is logged in; otherwise it passes the stored version and
 * ConstructorMethod_JSON to the inherited Load, and LoadDataCallBack does the same with text it
 * receives. IsSalesOn compares the current time with Instance's StartTime and EndTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SalePopup : MasterBase
{
	//Constructors
	public SalePopup ()
	{
		m_masterType = EMasterType.SalesPopUp;
		m_iVersion = -1;
	}
	
	/// <summary>
	/// Fills fields only when online, from the server or the local copy; otherwise the object keeps
	/// its field defaults and m_iVersion is left at zero.
	/// </summary>
	public SalePopup (JSON a_objJSON)
	{
		if (NetworkManager.Instance.IsOnline) {
			m_masterType = EMasterType.SalesPopUp;
			m_iVersion = -1;
			this.m_disclaimerText = (string)a_objJSON["disclaimerText"];
			this.m_starBurstTextOnTopBar = (string)a_objJSON["starBurstTextOnTopBar"];
			// bool.Parse and Int32.Parse throw on a missing or malformed value, which leaves the
			// constructor by exception before isSalePopupLoaded is set.
			this.m_showPopupAtMainMenu = bool.Parse((string)a_objJSON["showPopupAtMainMenu"]);
			this.m_showOnlyFirstItemAsImage = bool.Parse((string)a_objJSON["showOnlyFirstItemAsImage"]);
			this.m_startTime = (string)a_objJSON["startTime"];
			this.m_endTime = (string)a_objJSON["endTime"];
			this.m_popupFrequencyInMS = Int32.Parse((string)a_objJSON["popupFrequencyInMS"]);
			this.m_subHeaderText = (string)a_objJSON["subHeaderText"];			
			this.m_headerText = (string)a_objJSON["headerText"];			
            // TryParse writes 0 into the field when parsing fails, so a value such as "three"
            // replaces the default of 3 with 0.
            Int32.TryParse((string)a_objJSON["number_of_items_supported_on_sales_ui"],out  m_number_of_items_supported_on_sales_ui);

			JSON objOffers = a_objJSON ["offers"];
            m_offers = new List<Offer>();
            m_offers.Clear();
            Offer item = null;
			for(int iIndex = 0; iIndex < objOffers.Count; iIndex++)
			{
                item = new Offer();
				// The TryParse fields of an Offer become 0 or false on unparsable input instead of
				// failing the whole load.
				Int32.TryParse((string)objOffers[iIndex]["cardId"], out item.CardId);
                item.CardPackId = (string)objOffers[iIndex]["cardPackId"];
                item.currencyType = (string)objOffers[iIndex]["currencyType"];
                item.DiscountPercentageText = (string)objOffers[iIndex]["discountPercentageText"];
                // discountPrice and oneTimePurchase are turned into text with ToString() rather
                // than a string cast before parsing.
                Int32.TryParse(objOffers[iIndex]["discountPrice"].ToString(), out item.DiscountPrice);
                item.OrignalPrice = (string)objOffers[iIndex]["originalPrice"];
                item.ImageUrl = (string)objOffers[iIndex]["image"];
                item.ItemId = (string)objOffers[iIndex]["itemId_india"];
                Int32.TryParse((string)objOffers[iIndex]["numberOfInventorySlots"], out item.NumberOfInventorySlots);
                bool.TryParse(objOffers[iIndex]["oneTimePurchase"].ToString(), out item.OneTimePurchase);
                m_offers.Add(item);
                if (!String.IsNullOrEmpty(item.ImageUrl))
                {
                    // A download is requested for every offer that has a non-empty image URL,
                    // passing the Offer itself.
                    MBSingleton<LoadImage>.Instance.DownLoadImage(item);
                }
			}

			JSON objModes = a_objJSON ["modes"];
            m_modes = new List<Modes>();
            m_modes.Clear();
            Modes itemM = null;
			for(int iIndex = 0; iIndex < objModes.Count; iIndex++)
			{
                itemM = new Modes();
                itemM.DiscountPercentageText = (string)objModes[iIndex]["discountPercentageText"];
                itemM.ProductName = (string)objModes[iIndex]["productName"];
                // Unlike the offer fields, isSaleOn uses Boolean.Parse, so a bad value throws.
                itemM.IsSaleOn = Boolean.Parse((string)objModes[iIndex]["isSaleOn"]);
                m_modes.Add(itemM);
			}

			// Set only after every field and both lists have parsed, so it stays unchanged if any
			// Parse above throws.
			CGameSettings.isSalePopupLoaded = true;
		}
	}

	#region Overriden Variables
	protected override string       ResourceName        { get { return "salePopup"; } }
	protected   EMasterType         m_masterType        = EMasterType.SalesPopUp;
	#endregion
    
    #region MemberVariables
    protected List<Modes> m_modes;
    private List<Offer> m_offers;
    protected int m_iVersion;
    protected string m_disclaimerText;
    protected string m_starBurstTextOnTopBar;
    protected bool m_showPopupAtMainMenu = true;
    protected bool m_showOnlyFirstItemAsImage;
    private string m_startTime;
    private string m_endTime;
    /// <summary>
    /// This default stays when the JSON constructor does not fill the field, for example offline or
    /// through the parameterless constructor.
    /// </summary>
    protected int m_number_of_items_supported_on_sales_ui = 3;
    protected int m_popupFrequencyInMS;
    private string m_subHeaderText;
    private string m_headerText;
    #endregion

    #region Properties
    public List<Modes> Modes
    {
        get { return m_modes; }
    }

    public List<Offer> Offers
    {
        get { return m_offers; }
    }

    public int Version
    {
        get { return m_iVersion; }
    }
    public string DisclaimerText
    {
        get { return m_disclaimerText; }
    }
    public string StarBurstTextOnTopBar
    {
        get { return m_starBurstTextOnTopBar; }
    }
    public bool ShowPopupAtMainMenu
    {
        get { return m_showPopupAtMainMenu; }
    }

    public int NumberOfSaleItems
    {
        get { return m_number_of_items_supported_on_sales_ui; }
    }
    public bool ShowOnlyFirstItemAsImage
    {
        get { return m_showOnlyFirstItemAsImage; }
    }
    public string StartTime
    {
        get { return m_startTime; }
    }

    public string EndTime
    {
        get { return m_endTime; }
    }
    public int PopupFrequencyInMS
    {
        get { return m_popupFrequencyInMS; }
    }
    public string SubHeaderText
    {
        get { return m_subHeaderText; }
    }
    public string HeaderText
    {
        get { return m_headerText; }
    }
    #endregion

    public SalePopup ConstructorMethod_JSON (JSON a_objJSON)
	{
		return new SalePopup (a_objJSON);
	}
	
	//Static members that needs to be 
	[NonSerialized]
	private static SalePopup m_objSalePopup;
	[NonSerialized]
    private static SalePopup m_objLastSalePopup;
	public static SalePopup Instance {
		get {
			if (m_objSalePopup == null) {
				m_objSalePopup = new SalePopup ();
			}
			return m_objSalePopup;
		}
	}

    public static SalePopup LastInstance
    {
        get
        {
            if (m_objLastSalePopup == null)
            {
                m_objLastSalePopup = new SalePopup();
            }
            return m_objLastSalePopup;
        }
    }

    protected override void LoadFromServer() {
        // Requests storage data under the key "salePopup-" followed by StorageManager.NewVersion.
        StorageManager.Instance.LoadStorageDataFor(NetworkCall.LoadSalePopup, "salePopup-" + StorageManager.NewVersion);
	}

	public override void LoadData ()
	{		
        if (UserManager.Instance.IsLoggedin)
        {
            LoadFromServer();

        }
        else
        {
			DebugUtils.Log ("VersionData.Instance.SalePopupVersion : "+ VersionData.Instance.SalePopupVersion);
            Load<SalePopup>(ref m_objSalePopup, VersionData.Instance.SalePopupVersion, ConstructorMethod_JSON); 
        }
        // Points LastInstance at the object held right now. Load and LoadCallBack receive
        // m_objSalePopup by ref, so if one of them replaces it after this line, LastInstance keeps
        // the earlier object.
        SalePopup.m_objLastSalePopup = SalePopup.m_objSalePopup; 
	}

    public override void LoadDataCallBack(string a_strData)
    {
        LoadCallBack<SalePopup>(a_strData, ref m_objSalePopup, ConstructorMethod_JSON);
    }
	
	protected override void PostLoadData ()
	{
		CGameFSM.Instance.LoadMaster_PostLoad (m_masterType);
	}

    /// <summary>
    /// Instance's StartTime and EndTime must parse as dates, or DateTime.Parse throws out of this
    /// method; the method reads Instance, not this object.
    /// </summary>
    public bool IsSalesOn()
    { 
        // endDate is parsed from StartTime, and startDate from EndTime.
        DateTime endDate = DateTime.Parse(SalePopup.Instance.StartTime).ToUniversalTime();
        DateTime startDate = DateTime.Parse(SalePopup.Instance.EndTime).ToUniversalTime();
        DateTime currentDate = DateTime.Now.ToUniversalTime();
        
        double startDateTime = (endDate - currentDate).TotalMilliseconds;
        double endDateTime = (startDate - currentDate).TotalMilliseconds;

        // Returns true when the start is now or earlier and the end is still ahead. For example,
        // start 10:00, end 12:00 and now 11:00 give -3,600,000 ms and +3,600,000 ms, so it returns
        // true; at exactly 12:00 the second value is 0 and it returns false.
        if (startDateTime <= 0 && endDateTime > 0)
        {
           return true;
        }
        return false;
    }
	}

[Serializable]
public class Modes
{
    #region MemberVariables
    public string ProductName;
    public string DiscountPercentageText;
    public bool IsSaleOn;

    #endregion

    #region Properties
    #endregion
}

[Serializable]
public class Offer
{
    #region MemberVariables
    public bool OneTimePurchase;
    public string ItemId;
    public string DiscountPercentageText;
    public int DiscountPrice;
    public string OrignalPrice;
    public int CardId;
    public string CardPackId;
    public int NumberOfInventorySlots;
    public string ImageUrl;
    public string currencyType;
    #endregion

    #region Properties
    #endregion
}
