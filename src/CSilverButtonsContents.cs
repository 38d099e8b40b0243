/*
 * Drives one silver pack entry in a store list. SetParameters fills its title, sprite, quantity,
 * current price and struck-through old price, then RefreshSale marks the entry with the sale
 * percentage and may disable it. Child widgets are found by GameObject name each time
 * GetRefecrences runs, so the hierarchy must contain children with those exact names.
 * AddEventDelegate wires one click handler to both the whole entry and its buy button.
 * ActivateOfferTag shows a promo tag when the title text matches the active promo element.
 */
using UnityEngine;
using System.Linq;



public class CSilverButtonsContents : MonoBehaviour {


	public COfferTagHandler	m_OfferTagHandlerScript;

	public AnimatedButton m_ContentAsButton;
	public AnimatedButton m_BuyButton;

    public UISprite m_Disble;

	/// <summary>
	/// Pack images indexed by the a_Id passed to SetParameters.
	/// </summary>
	public	Sprite[]	silverSprite;

	UILabel m_TitleLabel;
	UI2DSprite m_MiddleSprite;
	UILabel m_QuantityLabel;
	UILabel m_PriceLabel;
	UILabel	m_WasPriceLabel;
	public	int m_id = 0;
	public GameObject	m_OfferPercentage;
	public GameObject m_oldPrice;
	public UILabel m_OfferPercentageLabel;
	public UILabel m_oldPriceLabel;

	/// <summary>
	/// Only its length is read, as the upper bound check on a_Id.
	/// </summary>
	string[] SilverTitle = new string[]{"KIT OF SILVER", "POT OF SILVER", "BOX OF SILVER", "UNIVERSE OF SILVER"};

	string[] silverSpriteName = new string[]{"KitOfSilver", "PotOfSilver", "BoxOfSilver", "PlanetOfSilver"};
	public string[]                 SilverSpriteName
	{
		get
		{
			return silverSpriteName;
		}
	}

	/// <summary>
	/// Matched against sale offer item ids in RefreshSale; only the first SetParameters overload
	/// sets it.
	/// </summary>
	public	string itemId;
	
	public UILabel     M_PriceLabel
	{
		get
		{
			return m_PriceLabel;
		}
	}

	public UILabel		M_WasPriceLabel
	{
		get
		{
			return m_WasPriceLabel;
		}
	}

	// Use this for initialization
	void Start ()
	{
		GetRefecrences();
        RefreshSale();
	}
	
	public void SetParameters(int a_Id , int a_qty , string oldprice,string a_price,string a_itemid, CTabContentValue a_TabContentVal , bool a_HideBuyButton = false )
	{
		// title , sprite , qty , price
		GetRefecrences();
		// Rejects ids above the title count and leaves the entry untouched; accepted ids then
		// index silverSprite.
		if( a_Id > SilverTitle.Length )
		{
			DebugUtils.Log (" Some thing goes wrong  SetParameters() . Stop !!!!");
			return;
		}

		itemId = a_itemid;

		m_TitleLabel.text = a_TabContentVal.m_Name;
		m_MiddleSprite.sprite2D = silverSprite[a_Id];
		m_QuantityLabel.text = string.Empty + a_qty;
		m_PriceLabel.text = string.Empty + a_price;
		// The old price is wrapped in NGUI strikethrough markup.
		m_oldPriceLabel.text = "[s]"+oldprice+"[/s]";
		
		m_id = a_Id;
		// The buy button is only ever hidden here; passing false does not reactivate a button
		// hidden earlier.
		if( a_HideBuyButton  )
		{
			NGUITools.SetActive( m_BuyButton.gameObject , !a_HideBuyButton );
		}

		RefreshSale();
	}

    void RefreshSale()
    {
        // Does nothing unless offers exist and a sale is running.
        if (SalePopup.Instance.Offers != null && SalePopup.Instance.IsSalesOn())
        {
			for (int i = 0; i < SalePopup.Instance.Offers.Count; i ++)
            {
                if (itemId.Equals(SalePopup.Instance.Offers[i].ItemId))
                {
                    if (m_OfferPercentage != null)
                    {
                        m_OfferPercentage.SetActive(true);
                        m_oldPrice.SetActive(true);
                        m_OfferPercentageLabel.text = SalePopup.Instance.Offers[i].DiscountPercentageText;

                        // The sale item list is read at the same index i as the offer, so both
                        // lists must stay in the same order.
                        string splitValues = Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems[i];
                        string[] ItemPriceDetails = splitValues.Split(',');

                        // The second comma-separated field is parsed as an integer and any nonzero
                        // value counts as true; for example, "a,1" disables the entry and "a,0"
                        // leaves it enabled.
                        bool valueAsBool = System.Convert.ToBoolean(int.Parse(ItemPriceDetails[1]));

                        if (valueAsBool)
                        {
                            // Disabling both colliders blocks clicks on the button and on the
                            // entry itself, and the overlay drops to half alpha; nothing here
                            // re-enables them.
                            m_BuyButton.GetComponent<Collider>().enabled = false;
                            GetComponent<Collider>().enabled = false; 
                            m_Disble.alpha = 0.5f; 
                        }
                    }
                }
            }

        
        }

    }

	public	void	SetParameters( int a_Id ,int a_qty , string oldprice, string a_price,CTabContentValue a_TabContentVal , bool a_HideBuyButton = false )
	{
		GetRefecrences();
		if( a_Id > SilverTitle.Length )
		{
			DebugUtils.Log (" Some thing goes wrong  SetParameters() . Stop !!!!");
			return;
		}

		m_TitleLabel.text = a_TabContentVal.m_Name;
		m_MiddleSprite.sprite2D = silverSprite[a_Id];
		m_QuantityLabel.text = string.Empty + a_qty;
		m_PriceLabel.text = string.Empty + a_price;
        // Unlike the other overload, this one tolerates a missing old price label and leaves
        // itemId as it was.
        if (m_oldPriceLabel != null)
        {
            m_oldPriceLabel.text = "[s]" + oldprice + "[/s]";
        }

		m_id = a_Id;

		if( a_HideBuyButton  )
		{
			NGUITools.SetActive( m_BuyButton.gameObject , !a_HideBuyButton );
		}

        RefreshSale();

	}

	void	GetRefecrences()
	{
		m_TitleLabel = GetComponentInChildren<UILabel>("TitleLabel");
		m_MiddleSprite = GetComponentInChildren<UI2DSprite>("GoldSprite");
		m_QuantityLabel = GetComponentInChildren<UILabel>("CountLabel");
		m_PriceLabel = GetComponentInChildren<UILabel>("PriceLabel");
		m_BuyButton = GetComponentInChildren<AnimatedButton> ("GBoxPurchaseButton" );
		m_ContentAsButton = gameObject.GetComponent < AnimatedButton >();
	}

	T GetComponentInChildren<T>( string a_strGOName  ) where T : Component
	{
		// Searches inactive children too and returns the first component whose GameObject has
		// exactly this name, or null when none matches.
		var component = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strGOName);
		DebugUtils.Assert(component != null || component != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
		return component;
	}

	public void   AddEventDelegate( EventDelegate a_EventDelegate )
	{
		// Clearing before adding means each call replaces the previous handler, and after a call
		// both targets share the same one.
		m_ContentAsButton.onClick.Clear();
		m_ContentAsButton.onClick.Add( a_EventDelegate );

		
		m_BuyButton.onClick.Clear();
		m_BuyButton.onClick.Add(a_EventDelegate);
	}

	//Offer Tag Code
	public void ActivateOfferTag(CTabContentValue a_TabContentVal)
	{
		// The tag is cleared first, so an entry whose title does not match the active promo ends
		// up without it.
		m_OfferTagHandlerScript.DeactivateOfferTag();

		switch (CGameFSM.Instance.m_PromoValue.m_WhichStoreElement)
		{
			case PromoCampaign.StoreElement.NONE:
				m_OfferTagHandlerScript.DeactivateOfferTag();
				break;
			case PromoCampaign.StoreElement.GOLD_BAG:
				// These checks compare the title text set from the tab content name, so
				// SetParameters must run first and the names must match these uppercase strings
				// exactly.
				if(m_TitleLabel.text == "BAG OF GOLD")
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
				}
				break;
			case PromoCampaign.StoreElement.GOLD_BOX:
				if(m_TitleLabel.text == "BOX OF GOLD")
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
				}
				break;
			case PromoCampaign.StoreElement.GOLD_KIT:
				if(m_TitleLabel.text == "KIT OF GOLD")
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
				}
				break;
			case PromoCampaign.StoreElement.GOLD_POT:
				if(m_TitleLabel.text == "POT OF GOLD")
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
				}
				break;
			case PromoCampaign.StoreElement.GOLD_PLANET:
				if(m_TitleLabel.text == "UNIVERSE OF GOLD")
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
				}
				break;
			case PromoCampaign.StoreElement.GOLD_STADIUM:
				if(m_TitleLabel.text == "STADIUM OF GOLD")
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
				}
				break;
			default:
				m_OfferTagHandlerScript.DeactivateOfferTag();
				break;
		}

	}
	//End of code
}
