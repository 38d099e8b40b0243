/*
 * Fills in one gold-pack card in the store and marks it when it is on sale or promoted.
 * SetParameters (or Start) first runs GetRefecrences to find the child labels, sprite and buy
 * button by GameObject name. It then writes the title, sprite, quantity and price, and calls
 * ActivateOfferTag before RefreshSale. ActivateOfferTag compares the title text with the active
 * promo's store element. RefreshSale matches itemId against SalePopup's offers to show the
 * discount and may disable input on the card. AddEventDelegate gives the card and its buy button
 * the same single click handler.
 */
using System;
using System.Linq;
using UnityEngine;
public class CGoldButtonsContents : MonoBehaviour
{
	/// <summary>
	/// Indexed by gold id 0–5. Its length bounds a_Id in SetParameters, and ActivateOfferTag
	/// compares against these same title strings.
	/// </summary>
	private string[] GoldTitle = new string[6] {
		"BAG OF GOLD",
		"KIT OF GOLD",
		"POT OF GOLD",
		"BOX OF GOLD",
		"UNIVERSE OF GOLD",
		"STADIUM OF GOLD"
	};
	/// <summary>
	/// Sprite per gold id, chosen by a_Id in SetParameters; for example, id 2 shows "PotOfGold".
	/// </summary>
	private string[] goldSpriteName = new string[6] {
		"bagofGold",
		"KitOfGold",
		"PotOfGold",
		"BoxOfGold",
		"PlanetOfGold",
		"StadiumOfGold"
	};
	public COfferTagHandler m_OfferTagHandlerScript;
	public AnimatedButton m_ContentAsButton;
	public AnimatedButton m_BuyButton;
	private UILabel m_TitleLabel;
	private UISprite m_MiddleSprite;
	private UILabel m_QuantityLabel;
	private UILabel m_PriceLabel;
	public int m_id;
	public UISprite m_Disable;
	public GameObject m_OfferPercentage;
	public GameObject m_oldPrice;
	public UILabel m_OfferPercentageLabel;
	public UILabel m_oldPriceLabel;
	/// <summary>
	/// Matched against each sale offer's ItemId in RefreshSale; only the first SetParameters
	/// overload assigns it.
	/// </summary>
	public string itemId;
	public string[] GoldSpriteName
	{
		get
		{
			return this.goldSpriteName;
		}
	}
	public UILabel M_PriceLabel
	{
		get
		{
			return this.m_PriceLabel;
		}
	}
	/// <summary>
	/// Looks up child references before RefreshSale, because RefreshSale touches the buy button's
	/// collider.
	/// </summary>
	private void Start()
	{
		this.GetRefecrences();
		this.RefreshSale();
	}
	/// <summary>
	/// Does nothing unless offers exist and a sale is on. A card whose itemId matches no offer is
	/// left unchanged, so earlier sale visuals are never switched off here.
	/// </summary>
	private void RefreshSale()
	{
		if (SalePopup.Instance.Offers != null && SalePopup.Instance.IsSalesOn())
		{
			for (int i = 0; i < SalePopup.Instance.Offers.Count; i++)
			{
				// Cards without an offer-percentage object skip all sale handling, even when the
				// ids match.
				if (this.itemId.Equals(SalePopup.Instance.Offers[i].ItemId) && this.m_OfferPercentage != null)
				{
					this.m_OfferPercentage.SetActive(true);
					this.m_oldPrice.SetActive(true);
					this.m_OfferPercentageLabel.text = SalePopup.Instance.Offers[i].DiscountPercentageText;
					// Reads OfferItems at the same index i as the matched offer, so the two lists
					// are read in parallel. For an entry "x,1", array[1] is "1", which parses to
					// 1.
					string[] array = Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems[i].Split(',');
					int value = int.Parse(array[1]);
					// Convert.ToBoolean gives true for any nonzero int. When it is true, both
					// colliders are disabled and the card is dimmed to half alpha.
					bool flag = Convert.ToBoolean(value);
					if (flag)
					{
						this.m_BuyButton.GetComponent<Collider>().enabled = false;
						base.GetComponent<Collider>().enabled = false;
						this.m_Disable.alpha = 0.5f;
					}
				}
			}
		}
	}
	/// <summary>
	/// The guard rejects any id from 6 upward: it logs and returns with every label unchanged,
	/// though references have already been refreshed.
	/// </summary>
	public void SetParameters(int a_Id, int a_qty, string oldprice, string a_price, string itemid, CTabContentValue a_TabContentVal, bool a_HideBuyButton = false)
	{
		this.GetRefecrences();
		if (a_Id >= this.GoldTitle.Length)
		{
			DebugUtils.Log(" Some thing goes wrong  SetParameters() . Stop !!!!");
			return;
		}
		this.itemId = itemid;
		this.m_TitleLabel.text = a_TabContentVal.m_Name;
		this.m_MiddleSprite.spriteName = this.goldSpriteName[a_Id];
		this.m_QuantityLabel.text = string.Empty + a_qty;
		this.m_PriceLabel.text = string.Empty + a_price;
		if (this.m_oldPriceLabel != null)
		{
			// NGUI's [s] markup draws the old price struck through.
			this.m_oldPriceLabel.text = "[s]" + oldprice + "[/s]";
		}
		this.m_id = a_Id;
		// Only hides the button. Passing false leaves its current active state as it was, so a
		// button hidden by an earlier call stays hidden.
		if (a_HideBuyButton)
		{
			NGUITools.SetActive(this.m_BuyButton.gameObject, !a_HideBuyButton);
		}
		// Must run after the title label is set, because ActivateOfferTag decides by comparing
		// that text.
		this.ActivateOfferTag(a_TabContentVal);
		this.RefreshSale();
	}
	/// <summary>
	/// Same as the first overload, except it does not touch itemId or the old-price label.
	/// RefreshSale then matches with whatever itemId the card already holds.
	/// </summary>
	public void SetParameters(int a_Id, int a_qty, string oldprice, string a_price, CTabContentValue a_TabContentVal, bool a_HideBuyButton = false)
	{
		this.GetRefecrences();
		if (a_Id >= this.GoldTitle.Length)
		{
			DebugUtils.Log(" Some thing goes wrong  SetParameters() . Stop !!!!");
			return;
		}
		this.m_TitleLabel.text = a_TabContentVal.m_Name;
		this.m_MiddleSprite.spriteName = this.goldSpriteName[a_Id];
		this.m_QuantityLabel.text = string.Empty + a_qty;
		this.m_PriceLabel.text = string.Empty + a_price;
		this.m_id = a_Id;
		if (a_HideBuyButton)
		{
			NGUITools.SetActive(this.m_BuyButton.gameObject, !a_HideBuyButton);
		}
		this.ActivateOfferTag(a_TabContentVal);
		this.RefreshSale();
	}
	/// <summary>
	/// Rebuilt on every SetParameters call, which lets SetParameters run before Start.
	/// </summary>
	private void GetRefecrences()
	{
		this.m_TitleLabel = this.GetComponentInChildren<UILabel>("TitleLabel");
		this.m_MiddleSprite = this.GetComponentInChildren<UISprite>("GoldSprite");
		this.m_QuantityLabel = this.GetComponentInChildren<UILabel>("CountLabel");
		this.m_PriceLabel = this.GetComponentInChildren<UILabel>("PriceLabel");
		this.m_BuyButton = this.GetComponentInChildren<AnimatedButton>("GBoxPurchaseButton");
		this.m_ContentAsButton = base.gameObject.GetComponent<AnimatedButton>();
	}
	/// <summary>
	/// Searches inactive children too and returns the first component whose GameObject has the
	/// given name. FirstOrDefault yields null when none matches.
	/// </summary>
	private T GetComponentInChildren<T>(string a_strGOName) where T : Component
	{
		T val = (from item in base.gameObject.GetComponentsInChildren<T>(true)
			where item.gameObject.name == a_strGOName
			select item).FirstOrDefault<T>();
		DebugUtils.Assert(val != null || val != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
		return val;
	}
	/// <summary>
	/// Clearing before adding means repeated calls replace the handler rather than stack it.
	/// </summary>
	public void AddEventDelegate(EventDelegate a_EventDelegate)
	{
		this.m_ContentAsButton.onClick.Clear();
		this.m_ContentAsButton.onClick.Add(a_EventDelegate);
		this.m_BuyButton.onClick.Clear();
		this.m_BuyButton.onClick.Add(a_EventDelegate);
	}
	/// <summary>
	/// The tag appears only when the promo's store element matches this card's title exactly. For
	/// example, GOLD_KIT turns it on only for a card titled "KIT OF GOLD".
	/// </summary>
	public void ActivateOfferTag(CTabContentValue a_TabContentVal)
	{
		// Turning the tag off first means any card whose title does not match its case ends with
		// the tag hidden.
		this.m_OfferTagHandlerScript.DeactivateOfferTag();
		switch (CGameFSM.Instance.m_PromoValue.m_WhichStoreElement)
		{
		case PromoCampaign.StoreElement.NONE:
			this.m_OfferTagHandlerScript.DeactivateOfferTag();
			break;
		case PromoCampaign.StoreElement.GOLD_BAG:
			if (this.m_TitleLabel.text == "BAG OF GOLD")
			{
				this.m_OfferTagHandlerScript.ActivateOfferTag();
				this.m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
			}
			break;
		case PromoCampaign.StoreElement.GOLD_BOX:
			if (this.m_TitleLabel.text == "BOX OF GOLD")
			{
				this.m_OfferTagHandlerScript.ActivateOfferTag();
				this.m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
			}
			break;
		case PromoCampaign.StoreElement.GOLD_KIT:
			if (this.m_TitleLabel.text == "KIT OF GOLD")
			{
				this.m_OfferTagHandlerScript.ActivateOfferTag();
				this.m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
			}
			break;
		case PromoCampaign.StoreElement.GOLD_POT:
			if (this.m_TitleLabel.text == "POT OF GOLD")
			{
				this.m_OfferTagHandlerScript.ActivateOfferTag();
				this.m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
			}
			break;
		case PromoCampaign.StoreElement.GOLD_PLANET:
			if (this.m_TitleLabel.text == "UNIVERSE OF GOLD")
			{
				this.m_OfferTagHandlerScript.ActivateOfferTag();
				this.m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
			}
			break;
		case PromoCampaign.StoreElement.GOLD_STADIUM:
			if (this.m_TitleLabel.text == "STADIUM OF GOLD")
			{
				this.m_OfferTagHandlerScript.ActivateOfferTag();
				this.m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
			}
			break;
		default:
			this.m_OfferTagHandlerScript.DeactivateOfferTag();
			break;
		}
	}
}
