/*
 * Fills one card-pack tile in the store and forwards its purchase. SetParameters writes the price
 * onto one of two buy-button variants, sets the name, description, pack sprite and offer tag,
 * locks the tile by player level and overlays any running sale found in SalePopup. It also records
 * isOffer and discountPrice, which BuyButtonClicked later reads. SetParameters must therefore run
 * before a click for the sale price to reach the store page. m_PriceLabel is looked up by child
 * name when the component wakes.
 */
using System;
using UnityEngine;
using System.Linq;
public class CStoreCardPackPurchase : MonoBehaviour 
{
 
	string[] m_DownSprites = {"card-pack_silver", "card-pack_gold", "card-pack_platinum" ,"card-pack_legendary","card-pack_legend"};
    
	//Reference to Pack Name Label in UI
	public UILabel m_PackTypeLabel;
	
	//Reference to Card Guaranteed Label in UI
	public UILabel m_CardGuaranteedLabel;


	
	
	//Reference to UnLocksAtLevelLabel
	public UILabel m_UnlocksAtLevelLabel;


	//Reference to Card Image in UI
	public UI2DSprite m_CardSprite;

	//Reference to CARD PACK Image in UI
	public UI2DSprite m_DownSpriteCardPack;
	
	//Lock GameObject will be displayed only when user is below a particular level.
	public GameObject m_Lock;
	
	//Reference to BuyButton
	public AnimatedButton m_buyButton;
	
	//Card Pack index
	public int m_id;
	
	/* ButtonWithIcon and  ButtonWithOutIcon are the buttons with/without currency icon for buy button*/
	
	//Button with currency icon for card pack price
	public GameObject m_ButtonWithIcon;
	//Button without currency icon for card pack price
	public UILabel m_ButtonWithOutIcon;

	public UISprite m_wasForIcon;

	//Reference to the Offer Tag on top-right corner of the CardPack
	public COfferTagHandler m_OfferTagHandlerScript;
	 public Sprite[] CardpackType;

	#region SALESVARIABLE

	public GameObject m_OfferPercentage;
	public GameObject m_oldPrice;

	public UILabel m_OfferPercentageLabel;
	public UILabel m_oldPriceLabel;
    private string oldPrice;
    private string discountPrice;
    private bool isOffer = false ;
	#endregion

	public UILabel m_PriceLabel;
 	
	private void Awake()
	{
		GetRefecrences();
	}

	private void Start()
	{
		GetRefecrences();
	}
	/// <summary>
	/// Runs from both Awake and Start, so m_PriceLabel always ends up as the child named
	/// "PriceLabel" and replaces any value set in the inspector.
	/// </summary>
	private void GetRefecrences()
	{
		m_PriceLabel = GetComponentInChildren<UILabel>("PriceLabel");
	}
	
	
	/* Method to find the component in hierarchy by name */
	private T GetComponentInChildren<T>(string a_strGOName) where T : Component
	{
		// Passing true includes inactive children, so a label under a hidden button is still
		// found; the first name match wins, and the result is null when nothing matches.
		var item = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(child => child.gameObject.name == a_strGOName);
		DebugUtils.Assert(item != null || item != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
		return item;
	}	

	/*
		Setting up all parameters of GO such as texture cardpack price.
		User will be able to buy the CardPack only if his level is above unlock level.
	*/
	public void SetParameters ( string a_Oldprice,string a_price ,bool a_displayPriceWithIcon ,int a_CardIndex = 0 , int a_UnlockLevel = 1 , int a_CurrentLevel = 0, bool a_HideBuyButton = false,CTabContentValue a_TabContentVal = null) 
	{
		m_id = a_CardIndex;
        oldPrice = a_price;
		// Only one of the two price buttons is shown: with the icon the price goes to
		// m_PriceLabel, without it to the plain label. When the button is hidden, neither is
		// touched.
		if (!a_HideBuyButton)
		{
			if (a_displayPriceWithIcon)
			{
				NGUITools.SetActive(m_ButtonWithIcon, true);
				m_PriceLabel.text = a_price ;
				NGUITools.SetActive(m_ButtonWithOutIcon.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(m_ButtonWithOutIcon.gameObject, true);
				m_ButtonWithOutIcon.text = a_price ;
				NGUITools.SetActive(m_ButtonWithIcon, false);
			}
		}

		// Clearing the tag first lets a tile that is set up again drop a tag from an earlier call;
		// the tab content or promo checks below turn it back on.
		m_OfferTagHandlerScript.DeactivateOfferTag();

		if (a_TabContentVal != null)
		{
			m_PackTypeLabel.text = a_TabContentVal.m_Name;
			m_CardGuaranteedLabel.text = a_TabContentVal.m_Discription;
		}
		m_UnlocksAtLevelLabel.text = "LEVEL"+a_UnlockLevel.ToString();
		// a_CardIndex selects the sprite directly, so it must lie within CardpackType's length.
		m_DownSpriteCardPack.sprite2D = CardpackType[a_CardIndex];

		if (a_TabContentVal != null && a_TabContentVal.m_IsOfferAvailable)
		{
			m_OfferTagHandlerScript.ActivateOfferTag();
			m_OfferTagHandlerScript.UpdateOfferTextElements(a_TabContentVal);
		}

		// Each index from 0 to 4 pairs with one promo store element; a match shows the offer tag
		// with null content in place of tab data.
		switch(a_CardIndex)
        {
            
            case 0:

				if (CGameFSM.Instance.m_PromoValue.m_WhichStoreElement == PromoCampaign.StoreElement.CARDPACK_BRONZE)
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(null);
				}
			 break;

			case 1:

				if (CGameFSM.Instance.m_PromoValue.m_WhichStoreElement == PromoCampaign.StoreElement.CARDPACK_SILVER)
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(null);
				}
			 break;

			case 2:

				if (CGameFSM.Instance.m_PromoValue.m_WhichStoreElement == PromoCampaign.StoreElement.CARDPACK_GOLD)
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(null);
				}
			 break;

			case 3:

				if (CGameFSM.Instance.m_PromoValue.m_WhichStoreElement == PromoCampaign.StoreElement.CARDPACK_PLATINUM)
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(null);
				}
			 break;

			case 4:

				if (CGameFSM.Instance.m_PromoValue.m_WhichStoreElement == PromoCampaign.StoreElement.CARDPACK_LEGENDARY)
				{
					m_OfferTagHandlerScript.ActivateOfferTag();
					m_OfferTagHandlerScript.UpdateOfferTextElements(null);
				}
			 break;

            default:
            break;

        }

        // Indexes 0 and 4 are never locked. Other packs unlock when the current level reaches the
        // unlock level, e.g. unlock 5 with current 3 hides the tile behind m_Lock and disables the
        // tap collider and buy button, while current 5 enables them. For index 0 the buy button's
        // enabled state is left as it was.
        if (a_CardIndex != 0 && a_CardIndex!=4)
        {
            if (a_CurrentLevel >= a_UnlockLevel)
            {
                m_CardSprite.gameObject.GetComponent<Collider>().enabled = true;
                m_Lock.SetActive(false);
                m_buyButton.enabled = true;
            }
            else
            {
                m_CardSprite.gameObject.GetComponent<Collider>().enabled = false;
                m_Lock.SetActive(true);
                m_buyButton.enabled = false;
            }
        }
        else
        {
            m_CardSprite.gameObject.GetComponent<Collider>().enabled = true;
            m_Lock.SetActive(false);
        }

        if (a_CardIndex == 4)
        {
            m_CardSprite.gameObject.GetComponent<Collider>().enabled = true;
            m_Lock.SetActive(false);
            m_buyButton.enabled = true;
        }
			
		// This only hides the button; passing false does not show a button that was hidden
		// earlier.
		if (a_HideBuyButton)
		{
			NGUITools.SetActive(m_buyButton.gameObject,!a_HideBuyButton);
		}

		#region SALES SECTION
		// Offers and the user's OfferItems are read at the same index i, so entry i of each list
		// must describe the same offer.
		if (SalePopup.Instance.Offers != null && SalePopup.Instance.IsSalesOn())
		{
		    for (int i = 0; i < SalePopup.Instance.Offers.Count; i++)
		    {
				// Index 4 matches on a fixed item id and keeps its normal price labels, setting no
				// discountPrice. Other packs match on their displayed pack name,
				// case-insensitively, so this must run after m_PackTypeLabel is set above.
				if (m_id == 4 )
				{
					if (SalePopup.Instance.Offers[i].ItemId == "10100_1")
					{
						if (m_OfferPercentage != null)
						{
							isOffer = true;
							m_OfferPercentage.SetActive(true);
							m_oldPrice.SetActive(true);
							
							m_OfferPercentageLabel.text = SalePopup.Instance.Offers[i].DiscountPercentageText;
							// NGUI renders text wrapped in [s] and [/s] with strikethrough, which
							// shows the old price crossed out.
							m_oldPriceLabel.text = "[s]" + a_Oldprice + "[/s]";
							// The second comma-separated field is parsed as an integer and any
							// nonzero value counts as true; for example an entry like "a,1" gives
							// true, which dims the tile to half alpha and turns off both
							// colliders.
							string index = Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems[i].Split(',')[1];
							bool indexValue = Convert.ToBoolean(int.Parse(index));
							if (indexValue)
							{
								m_buyButton.GetComponent<Collider>().enabled = false;
								m_CardSprite.GetComponent<Collider>().enabled = false;
								m_buyButton.defaultColor = new Color(1f, 1f, 1f, 0.5f);
								GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.5f);
							}
							m_wasForIcon.spriteName = string.Empty;
						}
					}
				}
				else {
					if (m_PackTypeLabel.text.ToLower().Equals(SalePopup.Instance.Offers[i].CardPackId.ToLower()))
					{
						if (m_OfferPercentage != null)
						{
							isOffer = true;
							m_OfferPercentage.SetActive(true);
							m_oldPrice.SetActive(true);
							
							m_OfferPercentageLabel.text = SalePopup.Instance.Offers[i].DiscountPercentageText;
							m_oldPriceLabel.text = "[s]" + a_Oldprice + "[/s]";
							m_PriceLabel.text = SalePopup.Instance.Offers[i].DiscountPrice.ToString();
							m_ButtonWithOutIcon.text =SalePopup.Instance.Offers[i].DiscountPrice.ToString();
                            // Kept for BuyButtonClicked. Neither this field nor isOffer is reset
                            // at the start of SetParameters, so after a sale matches once they
                            // keep their values on later calls to this instance.
                            discountPrice = SalePopup.Instance.Offers[i].DiscountPrice.ToString();
                             string index = Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems[i].Split(',')[1];
							bool indexValue = Convert.ToBoolean(int.Parse(index));
							
							if (indexValue)
							{
								m_buyButton.GetComponent<Collider>().enabled = false;
								m_CardSprite.GetComponent<Collider>().enabled = false;
								m_buyButton.defaultColor = new Color(1f, 1f, 1f, 0.5f);
								GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.5f);
							}

						}

					}

				}

		    }
		}
		#endregion
	}
	
	public void BuyButtonClicked()
	{
        Debug.Log("going....");
        // Only sale purchases are checked for a network connection; when offline, an error popup
        // is shown and the click goes no further.
        if (isOffer) {
            if (!Singleton<NetworkManager>.Instance.IsOnline)
            {
                CGameFSM.Instance.NetworkErrorPopup("Network Error");
                return;
            }
        }
        // discountPrice stays null unless a non-index-4 sale matched in SetParameters.
        CStorePage_new.Instance.CardPackButtonClicked(m_id, discountPrice);
    }
	
	
}
