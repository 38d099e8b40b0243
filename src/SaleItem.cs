/*
 * Fills one sale-offer tile from an Offer and carries out its purchase. SetData checks the offer's
 * fields in a fixed order (card id, card pack id, inventory slots, item id, image url). It shows
 * the matching child object through EnableComponent, fills the price labels and records m_Type,
 * which BuyDiscountItem later switches on. When online and the store list holds both products,
 * store price strings replace the local DiscountPrice text. SetData stores the offer, card, pack
 * content and list position read by the Buy methods, so it must run before BuyDiscountItem; image
 * tiles also advance the shared static CSalePopupUI.ImageCount.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One tile in a list of sale offers; each instance keeps its own offer and kind, set by SetData.
/// </summary>
public class SaleItem : MonoBehaviour {

	/// <summary>
	/// Tile kinds set by SetData and its helpers; None and Image have no purchase case and reach
	/// the default log branch in BuyDiscountItem.
	/// </summary>
	public enum SaleItemType
	{
		None = 0,
		Card,
		Inventory,
		CardPack,
		BAG_OF_GOLD,
		KIT_OF_GOLD,
		POT_OF_GOLD,
		BOX_OF_GOLD,
		STADIUM_OF_GOLD,
		PLANET_OF_GOLD,
		KIT_OF_SILVER,
		POT_OF_SILVER,
		BOX_OF_SILVER,
		UNIVERSE_OF_SILVER,
		Image,
	}
	/// <summary>
	/// Starts at its inspector value and is only overwritten by a branch that recognises the offer;
	/// an item id that matches none of the listed ids leaves it unchanged.
	/// </summary>
	public SaleItemType		m_Type;
	/// <summary>
	/// Card, Inventory, CardPack, GoldPack, SilverPack and Image are the alternative tile bodies;
	/// each EnableComponent call in SetData turns on exactly one of them and turns off the rest.
	/// </summary>
	public GameObject		Card;
	public GameObject		Inventory;
	public GameObject		CardPack;
	public GameObject		GoldPack;
	public GameObject		SilverPack;
	public GameObject		Image;
	/// <summary>
	/// The "Only" label pair is used by item-id offers and the "WIcon" pair by card, card pack and
	/// inventory offers; SetData activates one pair and hides the other.
	/// </summary>
	public UILabel	PriceOnly;
	public UILabel	PriceWIcon;
	public UILabel	WasForPriceOnly;
	public UILabel	WasForPriceWIcon;
	public UITexture		SaleImage;
	public Collider		BuyButton;
	public GameObject CardPackLock;
	public UI2DSprite CardPackType;
	/// <summary>
	/// Indexed with 1 to 4 by SetCardPackDetails, so it needs at least five sprites.
	/// </summary>
	public Sprite[] CardsArray;
	/// <summary>
	/// Indexed 0 to 3 by SetSilverItemData, one sprite per silver product.
	/// </summary>
	public Sprite[] SilverBoxArray;

	/// <summary>
	/// Kept from SetData for the Buy methods: the offer itself, whether it was flagged as buyable,
	/// the card built for card offers, the tab entry for card packs, and the offer's list position.
	/// </summary>
	private Offer	offer;
	private bool	m_CanBuy;
	private CPlayerData card;
	private	CTabContentValue	contentCardPack;
	private int		index;

	/// <summary>
	/// Branches are exclusive and checked in order, so an offer carrying both a CardId and a
	/// CardPackId is treated as a card. The struck-out "was" price uses NGUI's [s]...[/s] markup in
	/// every branch that sets one.
	/// </summary>
	public void	SetData( Offer info, bool canBuy, int no )
	{
		index		= no;
		offer		= info;
		m_CanBuy	= canBuy;
		if( info.CardId > 0 )
		{
			m_Type	= SaleItemType.Card;
			EnableComponent( true , false , false , false , false , false );
			// Builds the card shown in the tile and reused by BuyCard; its CurrentBuyPrice becomes
			// the struck-out old price.
			card	= Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID( info.CardId );
			Card.transform.GetChild(0).GetComponent<CCardData>().SetDataToCard( card , 0 );
			PriceWIcon.text	= info.DiscountPrice.ToString();
			WasForPriceWIcon.text = "[s]"+card.CurrentBuyPrice+"[/s]";
			PriceWIcon.gameObject.SetActive( true );
			WasForPriceWIcon.gameObject.SetActive( true );

			PriceOnly.gameObject.SetActive( false );
			WasForPriceOnly.gameObject.SetActive( false );
		}
		else if( !string.IsNullOrEmpty(info.CardPackId) )
		{
			m_Type	= SaleItemType.CardPack;
			EnableComponent(false,true,false,false,false,false);
			PriceWIcon.gameObject.SetActive( true );
			WasForPriceWIcon.gameObject.SetActive( true );
			PriceOnly.gameObject.SetActive( false );
			WasForPriceOnly.gameObject.SetActive( false );
			SetCardPackDetails();
		}
		else if( info.NumberOfInventorySlots > 0 )
		{
			m_Type	= SaleItemType.Inventory;
			EnableComponent(false,false,false,false,true,false);
			PriceWIcon.gameObject.SetActive( true );
			WasForPriceWIcon.gameObject.SetActive( true );
			PriceOnly.gameObject.SetActive( false );
			WasForPriceOnly.gameObject.SetActive( false );
			int price = Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);
			WasForPriceWIcon.text = "[s]"+(price)+"[/s]";
			PriceWIcon.text	= info.DiscountPrice.ToString();
		}
		else if( !string.IsNullOrEmpty(info.ItemId) )
		{
			PriceWIcon.gameObject.SetActive( false );
			WasForPriceWIcon.gameObject.SetActive( false );
			PriceOnly.gameObject.SetActive( true );
			WasForPriceOnly.gameObject.SetActive( true );

			// These six ids are handled by SetGoldItemData, which maps each one to a gold tab
			// position.
			if( info.ItemId.ToString() == "10010_1" || info.ItemId == "10020_1" || info.ItemId == "10060_1" 
                || info.ItemId == "10030_1" || info.ItemId == "10040_1" ||  info.ItemId == "10050_1" )
			{
				EnableComponent(false,false,false,true,false,false);
				SetGoldItemData(info);
			}
			else if( info.ItemId == "20020_1" || info.ItemId == "20060_1" || info.ItemId == "20030_1"
                || info.ItemId == "20050_1" )
			{
				EnableComponent(false,false,true,false,false,false);
				SetSilverItemData(info);
			}
			else if( info.ItemId == "10100_1" )
			{
				m_Type	= SaleItemType.CardPack;
				EnableComponent(false,true,false,false,false,false);
                SetCardPackDetails(true);
			}
		}
		else if( !string.IsNullOrEmpty(info.ImageUrl) )
		{
			m_Type	= SaleItemType.Image;
			EnableComponent(false, false, false, false, false, true);
			PriceWIcon.gameObject.SetActive( false );
			PriceOnly.gameObject.SetActive( false ) ;
			WasForPriceWIcon.gameObject.SetActive( false );
			WasForPriceOnly.gameObject.SetActive( false );
			// The image is picked by a counter shared across tiles rather than by this offer; an
			// index past the loaded image list throws, the message is logged and the texture stays
			// unchanged.
			try
			{
				Debug.Log(CSalePopupUI.ImageCount+" : "+MBSingleton<LoadImage>.Instance.Images.Count);
				SaleImage.mainTexture = MBSingleton<LoadImage>.Instance.Images[CSalePopupUI.ImageCount];
			}
			catch(System.Exception e)
			{
				Debug.Log(e.Message);
			}
			// Incremented even when loading failed, so the next image tile always moves to the
			// next index.
			CSalePopupUI.ImageCount++;
		}
	}
	/// <summary>
	/// With inApp set, the prices come from the store product list; otherwise they come from the
	/// CardPack tab, and the pack's position in that tab picks the sprite and the unlock level.
	/// </summary>
	private void SetCardPackDetails(bool inApp = false)
	{
        if (inApp)
        {
            // Store packs always use sprite 2 and start with the local discount price until store
            // prices are found.
            CardPackType.sprite2D = CardsArray[2];
            PriceOnly.text = offer.DiscountPrice.ToString();
            // Offline, the local DiscountPrice text stays and the old-price label keeps whatever
            // text it had.
            if (Singleton<NetworkManager>.Instance.IsOnline)
            {
                IAPProduct selectedProduct = null;
                IAPProduct discount = null;
                if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
                {
                    // Find and FirstOrDefault both yield null when no product has the id, which
                    // leaves the local texts in place.
                    selectedProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == offer.ItemId);
                    discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item => item.productId == "dum120");
                }
                if (selectedProduct != null && discount != null)
                {
                    PriceOnly.text = selectedProduct.price;
                    WasForPriceOnly.text = "[s]" + discount.price + "[/s]";
                }
            }
        }
        else
        {
            // Assumes the tab list holds a CardPack tab; the entry is matched by name against the
            // offer's CardPackId.
            CTabValues val = CSalePopupUI.Instance.m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.CardPack);
            // contentCardPack can be null when no tab entry has this CardPackId. The old price is
            // then left unset, IndexOf returns -1, and the sprite and unlock setup is skipped.
            contentCardPack = val.m_Contents.Find(x => x.m_Name == offer.CardPackId);
            if (contentCardPack != null)
            {
                // m_ItemOrderNo is one-based, so an entry with order 1 reads CardPackCost[0].
                WasForPriceWIcon.text = "[s]" + Singleton<CMasterTables>.Instance.EconomyValuesInstance
                    .CardPackCost[contentCardPack.m_ItemOrderNo - 1] + "[/s]";
            }
            PriceWIcon.text = offer.DiscountPrice.ToString();
            // This local index is the pack's position in the tab and hides the field of the same
            // name.
            int index = val.m_Contents.IndexOf(contentCardPack);
            if (index < 0)
            {
                return;
            }
            // Tab position to sprite: 0 uses sprite 4, 1 uses 1, 2 uses 3, 3 uses 2; a position
            // above 3 keeps the current sprite but still goes through the unlock check.
            if (index == 0)
            {
                CardPackType.sprite2D = CardsArray[4];
            }
            else if (index == 1)
            {
                CardPackType.sprite2D = CardsArray[1];
            }
            else if (index == 2)
            {
                CardPackType.sprite2D = CardsArray[3];
            }
            else if (index == 3)
            {
                CardPackType.sprite2D = CardsArray[2];
            }

            // The unlock table is indexed by the same tab position; with unlock level 5, a user at
            // level 5 sees the pack unlocked and at level 4 locked.
            int unlockLevel = Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackUnlockLevel[index];
            int currentLevel = CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel();
            if (currentLevel >= unlockLevel)
            {
                CardPackLock.SetActive(false);
                Debug.Log("Unlock");
            }
            else
            {
                CardPackLock.SetActive(true);
                Debug.Log("Lock");
                // A locked pack shows the lock and disables the buy button half a second later.
                Invoke("disableButton", 0.5f);
            }
        }
	}
	/// <summary>
	/// Looks up the store product for the offer only when online, and the discount product for the
	/// matching id in every case; both are needed before store prices replace the local text.
	/// </summary>
	void SetSilverItemData( Offer info  )
	{
		PriceOnly.text	= info.DiscountPrice.ToString();
		IAPProduct selectedProduct = null;
		IAPProduct discount = null;
		if(Singleton<NetworkManager>.Instance.IsOnline && Singleton<CInAppManager>.Instance.ProductList_IAP != null)
		{
			selectedProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item=> item.productId == info.ItemId);
		}
		// The first child of SilverPack is expected to hold children named GoldSprite, TitleLabel
		// and CountLabel.
		Transform SilverChild = SilverPack.transform.GetChild(0);
		CTabValues val = CSalePopupUI.Instance.m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Silver);
		// Each silver id uses its own slot 0 to 3 of SilverBoxArray and InAppSilver, and its own
		// discount product id.
		if( info.ItemId == "20020_1" )
		{
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item=> item.productId == "dum111");
			}
			m_Type	= SaleItemType.KIT_OF_SILVER;
			SilverChild.Find("GoldSprite").GetComponent<UI2DSprite>().sprite2D = SilverBoxArray[0];
			// With InAppSilver[0] equal to 500, the title reads "500 Silver" and the count reads
			// "500".
			SilverChild.Find("TitleLabel").GetComponent<UILabel>().text	=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[0].ToString()+" Silver";
			SilverChild.Find("CountLabel").GetComponent<UILabel>().text	=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[0].ToString();
		}
		else if( info.ItemId == "20060_1" )
		{
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item=> item.productId == "dum112");
			}
			m_Type	= SaleItemType.POT_OF_SILVER;
			SilverChild.Find("GoldSprite").GetComponent<UI2DSprite>().sprite2D = SilverBoxArray[1];
			SilverChild.Find("TitleLabel").GetComponent<UILabel>().text	=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[1].ToString()+" Silver";
			SilverChild.Find("CountLabel").GetComponent<UILabel>().text	=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[1].ToString();
		}
		else if( info.ItemId == "20030_1" )
		{
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item=> item.productId == "dum113");
			}
			m_Type	= SaleItemType.BOX_OF_SILVER;
			SilverChild.Find("GoldSprite").GetComponent<UI2DSprite>().sprite2D = SilverBoxArray[2];
			SilverChild.Find("TitleLabel").GetComponent<UILabel>().text	=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[2].ToString()+" Silver";
			SilverChild.Find("CountLabel").GetComponent<UILabel>().text	=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[2].ToString();
		}
		else if( info.ItemId == "20050_1" )
		{
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item=> item.productId == "dum114");
			}
			m_Type	= SaleItemType.UNIVERSE_OF_SILVER;
			SilverChild.Find("GoldSprite").GetComponent<UI2DSprite>().sprite2D = SilverBoxArray[3];
			SilverChild.Find("TitleLabel").GetComponent<UILabel>().text	=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[3].ToString()+" Silver";
			SilverChild.Find("CountLabel").GetComponent<UILabel>().text	=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[3].ToString();
		}
		// If either product is missing, PriceOnly keeps DiscountPrice and WasForPriceOnly is not
		// touched.
		if(selectedProduct != null && discount != null)
		{
			PriceOnly.text 			= selectedProduct.price;
			WasForPriceOnly.text 	= "[s]" + discount.price + "[/s]";
		}

	}
	/// <summary>
	/// Ids map to gold tab positions in this order: 10010_1 to 0, 10020_1 to 1, 10060_1 to 2,
	/// 10030_1 to 3, 10050_1 to 4. That order is not the numeric order of the ids. Each position
	/// picks the title from the tab entry and the count from InAppGold.
	/// </summary>
	void SetGoldItemData( Offer info )
	{
		Transform OofGoldChild = GoldPack.transform.GetChild(0);
		// Assumes a Gold tab with at least five entries, since positions up to 4 are read.
		CTabValues val = CSalePopupUI.Instance.m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Gold);
		IAPProduct discount = null;
		if( info.ItemId == "10010_1" )
		{
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item=> item.productId == "dum115");
			}
			m_Type	= SaleItemType.BAG_OF_GOLD;
			OofGoldChild.Find("GoldSprite").GetComponent<UISprite>().spriteName = "bagofGold";
			OofGoldChild.Find("TitleLabel").GetComponent<UILabel>().text		= val.m_Contents[0].m_Name;
			OofGoldChild.Find("CountLabel").GetComponent<UILabel>().text		=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[0].ToString();
		}
		else if( info.ItemId == "10020_1" )
		{
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item=> item.productId == "dum116");
			}
			m_Type	= SaleItemType.KIT_OF_GOLD;
			OofGoldChild.Find("GoldSprite").GetComponent<UISprite>().spriteName = "KitOfGold";
			OofGoldChild.Find("TitleLabel").GetComponent<UILabel>().text		= val.m_Contents[1].m_Name;
			OofGoldChild.Find("CountLabel").GetComponent<UILabel>().text		=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[1].ToString();
		}
		else if( info.ItemId == "10060_1" )
		{
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item=> item.productId == "dum117");
			}
			Debug.Log("Pot of gold dude");
			m_Type	= SaleItemType.POT_OF_GOLD;
			OofGoldChild.Find("GoldSprite").GetComponent<UISprite>().spriteName = "PotOfGold";
			OofGoldChild.Find("TitleLabel").GetComponent<UILabel>().text		= val.m_Contents[2].m_Name;
			OofGoldChild.Find("CountLabel").GetComponent<UILabel>().text		=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[2].ToString();
		}
		else if( info.ItemId == "10030_1" )
		{
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item=> item.productId == "dum118");
			}
			Debug.Log("Box of gold dude");
			m_Type	= SaleItemType.BOX_OF_GOLD;
			OofGoldChild.Find("GoldSprite").GetComponent<UISprite>().spriteName = "BoxOfGold";
			OofGoldChild.Find("TitleLabel").GetComponent<UILabel>().text		= val.m_Contents[3].m_Name;
			OofGoldChild.Find("CountLabel").GetComponent<UILabel>().text		=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[3].ToString();
		}
		else if( info.ItemId == "10050_1" )
		{
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				discount = Singleton<CInAppManager>.Instance.ProductList_IAP.FirstOrDefault(item=> item.productId == "dum119");
			}
			m_Type	= SaleItemType.PLANET_OF_GOLD;
			OofGoldChild.Find("GoldSprite").GetComponent<UISprite>().spriteName = "PlanetOfGold";
			OofGoldChild.Find("TitleLabel").GetComponent<UILabel>().text		= val.m_Contents[4].m_Name;
			OofGoldChild.Find("CountLabel").GetComponent<UILabel>().text		=Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[4].ToString();
		}
		// Local price shown first; it stays unless both store products are found below.
		PriceOnly.text				= info.DiscountPrice.ToString();

		if(Singleton<NetworkManager>.Instance.IsOnline)
		{
			IAPProduct selectedProduct = null;
			if(Singleton<CInAppManager>.Instance.ProductList_IAP != null)
			{
				selectedProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item=> item.productId == info.ItemId);
			}
			if(selectedProduct != null && discount != null)
			{
				PriceOnly.text 			= selectedProduct.price;
				WasForPriceOnly.text 	= "[s]" + discount.price + "[/s]";
			}
		}
	}
	/// <summary>
	/// Each flag sets one child's active state. When m_CanBuy is true the tile is also faded to
	/// half alpha and its buy button is disabled after half a second. SetData stores m_CanBuy
	/// before any call here.
	/// </summary>
	void EnableComponent( bool card , bool cardPack , bool silverPack , bool goldPack , bool inventory, bool image )
	{
		Card.SetActive(card);
		CardPack.SetActive( cardPack );
		SilverPack.SetActive( silverPack );
		GoldPack.SetActive( goldPack);
		Inventory.SetActive(inventory);
		Image.SetActive( image );
		if(m_CanBuy)
		{
			GetComponent<UISprite>().alpha	= 0.5f;
			Invoke("disableButton",0.5f);
		}
	}

	/// <summary>
	/// Callback for AddPage that fills the generic popup with the no-connection message.
	/// </summary>
	void ShowNetworkLostPopup(CUIPage aPage)
	{
		CGenericPopupPage genericPopupPage = aPage as CGenericPopupPage;
		genericPopupPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection",CGenericPopupPage.eMessageType.Error,"Network Lost",CGenericPopupPage.EPopupId.Popup3,CGenericPopupPage.EPopupType.Other);
    }

	/// <summary>
	/// Called only by name through Invoke, so renaming it breaks the delayed calls that disable the
	/// button.
	/// </summary>
	void	disableButton()
	{
		BuyButton.enabled		= false;
	}
    /// <summary>
    /// Offline, shows the network popup and does nothing else. Online, gold and silver kinds go to
    /// the store with the same item id that set the kind, and the other kinds use the local Buy
    /// methods.
    /// </summary>
    public void BuyDiscountItem()
    {
        Debug.Log(m_Type.ToString());
        if (Singleton<NetworkManager>.Instance.IsOnline == false)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            return;
        }
		switch( m_Type )
		{
			case SaleItemType.Card	:	BuyCard();
										break;
			// Each gold and silver case passes the id whose SetGoldItemData or SetSilverItemData
			// branch set this kind; the store call is skipped if the CInAppManager instance is
			// null.
			case SaleItemType.BAG_OF_GOLD	:
				if(Singleton<CInAppManager>.Instance != null)
				{
					Singleton<CInAppManager>.Instance.PurchaseConsumable("10010_1");
				}
				break;
			case SaleItemType.KIT_OF_GOLD	:
				if(Singleton<CInAppManager>.Instance != null)
				{
					Singleton<CInAppManager>.Instance.PurchaseConsumable("10020_1");
				}
				break;
			case SaleItemType.POT_OF_GOLD	:
				if(Singleton<CInAppManager>.Instance != null)
				{
					Singleton<CInAppManager>.Instance.PurchaseConsumable("10060_1");
				}
				break;
			case SaleItemType.BOX_OF_GOLD	:
				if(Singleton<CInAppManager>.Instance != null)
				{
					Singleton<CInAppManager>.Instance.PurchaseConsumable("10030_1");
				}
				break;
			case SaleItemType.PLANET_OF_GOLD:
				if(Singleton<CInAppManager>.Instance != null)
				{
					Singleton<CInAppManager>.Instance.PurchaseConsumable("10050_1");
				}
				break;
			case SaleItemType.KIT_OF_SILVER	:
				if(Singleton<CInAppManager>.Instance != null)
				{
					Singleton<CInAppManager>.Instance.PurchaseConsumable("20020_1");
				}
				break;
			case SaleItemType.POT_OF_SILVER	:
				if(Singleton<CInAppManager>.Instance != null)
				{
					Singleton<CInAppManager>.Instance.PurchaseConsumable("20060_1");
				}
				break;
			case SaleItemType.BOX_OF_SILVER	:
				if(Singleton<CInAppManager>.Instance != null)
				{
					Singleton<CInAppManager>.Instance.PurchaseConsumable("20030_1");
				}
				break;
			case SaleItemType.UNIVERSE_OF_SILVER :
				if(Singleton<CInAppManager>.Instance != null)
				{
					Singleton<CInAppManager>.Instance.PurchaseConsumable("20050_1");
				}
				break;
			case SaleItemType.Inventory		:	BuyInventory();
												break;
			// Covers both gold-bought packs and the store pack, which BuyCardPack tells apart by
			// ItemId.
			case SaleItemType.CardPack		:	BuyCardPack();
												break;
			// Reached by None and Image, and by any kind left from the inspector value.
			default							:	Debug.Log("Not exist "+m_Type.ToString());
												break;
		}
	}

	/// <summary>
	/// Pays in gold at the offer's discount price; with too little gold nothing happens. Gold is
	/// deducted, slots are added and the top-bar count is refreshed, and only then is the profile
	/// saved.
	/// </summary>
	void	BuyInventory()
	{
		int price = CalculateInventorySlotPrice(); 
		if(Singleton<CUserInventory>.Instance.UserProfile.Gold >= offer.DiscountPrice)
		{
			Singleton<CUserInventory>.Instance.UserProfile.DeductGold(offer.DiscountPrice);
			CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();

			Singleton<CUserInventory>.Instance.BuyInventorySlots(offer.NumberOfInventorySlots);
			CMainMenuPage.Instance.m_TopBarScriptScript.StartInventorySlotAnimation(false);
			CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseInventryCount(Singleton<CUserInventory>.Instance.GetInventoryItemCount(),Singleton<CUserInventory>.Instance.GetInventorySlots());

			CalculateInventorySlotPrice();

			Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);

		}
	}

	/// <summary>
	/// Price of the next slot, derived from the count of slots already bought; the same lookup
	/// SetData uses for the inventory old price.
	/// </summary>
	public int CalculateInventorySlotPrice()
	{
		int price = Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);

		return (price);
    }
	/// <summary>
	/// Pays in dust; with too little dust it returns without any change. The dust is deducted
	/// before delivery is chosen. With no empty slot the card goes to pending mail with its current
	/// level; otherwise it is added to the inventory and the profile is saved.
	/// </summary>
	void	BuyCard()
	{
		if(Singleton<CUserInventory>.Instance.UserProfile.Dust >= offer.DiscountPrice)
		{
			Singleton<CUserInventory>.Instance.UserProfile.DeductDust(offer.DiscountPrice);
			int slot = Singleton<CUserInventory>.Instance.GetEmptyInventorySlots();
			if(slot<=0)
			{
				Singleton<CUserInventory>.Instance.PendingGiftCards.AddNewPlayerCardToMail(card.m_Id,card.CurrentLevel);
			}
			else
			{
				Singleton<CUserInventory>.Instance.BuyItem(card.m_Id);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}

			CMainMenuPage.Instance.m_TopBarScriptScript.StartSilverAnimation();
			CMainMenuPage.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone();
		}
		else
		{
			return;
		}
	}

	void	BuyCardPack()
	{
		// The free-slot check runs first for both pack kinds, so a full inventory stops even the
		// store purchase.
		int slot = Singleton<CUserInventory>.Instance.GetEmptyInventorySlots();

		if(slot <= 0 )
		{
			Debug.Log("INVENTORY FULL");
			return;
		}
		if(offer.ItemId == "10100_1")
		{
			if(Singleton<CInAppManager>.Instance != null)
			{
				Singleton<CInAppManager>.Instance.PurchaseConsumable("10100_1");
			}
		}
		else if(Singleton<CUserInventory>.Instance.UserProfile.Gold >= offer.DiscountPrice)
		{
			// Zero-based pack type: order number 1 becomes type 0, and both the card roll and the
			// analytics label use it.
			int cardPackType			= (contentCardPack.m_ItemOrderNo-1);
			// Cards are rolled before gold is taken, then added to the inventory after the
			// deduction and top-bar refresh.
			List<CPlayerData> cardPack	= CSalePopupUI.Instance.GetCardsBasedOnCardPackProbability( contentCardPack.m_ItemOrderNo-1 );
			Singleton<CUserInventory>.Instance.UserProfile.DeductGold(offer.DiscountPrice);
			CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();
			CMainMenuPage.Instance.m_TopBarScriptScript.GoldGlowAnimationHalfDone();
			CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold,Singleton<CUserInventory>.Instance.UserProfile.Dust);
			Singleton<CUserInventory>.Instance.AddItemListToInventory( cardPack );
			Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);

			// One-time offers mark the entry at this tile's list position and save the sales data
			// as well as the profile.
			if(offer.OneTimePurchase)
			{
				Singleton<CUserInventory>.Instance.OfferDataSales.UpdateItem(index);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
			}
			// After a gold purchase the tile is faded and its button disabled, the same as in
			// EnableComponent.
			GetComponent<UISprite>().alpha 			= 0.5f;
			Invoke("disableButton",0.5f);

			// Joins each card as id_tier_ and drops the trailing underscore. Cards 7 (tier 2) and
			// 9 (tier 1) give "7_2_9_1". This expects at least one card in the pack.
			string dataString = string.Empty;
			for(int i = 0 ; i < cardPack.Count ; i++)
			{
				dataString += cardPack[i].m_Id + "_"+ cardPack[i].m_Tier + "_";
			}

			dataString = dataString.Substring(0,dataString.Length-1);
			// Posts the purchase with a pack label for types 0 to 3; any other type posts nothing.
			if(cardPackType == 0)
			{
				Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold",""+offer.DiscountPrice,"buy","durable","sale_popup",""+Singleton<CUserInventory>.Instance.UserProfile.Gold,""+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,0,"card_pack_bronze","1",dataString);
			}
			else if(cardPackType == 1)
			{
				Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold",""+offer.DiscountPrice,"buy","durable","sale_popup",""+Singleton<CUserInventory>.Instance.UserProfile.Gold,""+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,0,"card_pack_silver","1",dataString);
			}
			else if(cardPackType == 2)
			{
				Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold",""+offer.DiscountPrice,"buy","durable","sale_popup",""+Singleton<CUserInventory>.Instance.UserProfile.Gold,""+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,0,"card_pack_gold","1",dataString);
			}
			else if(cardPackType == 3)
			{
				Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold",""+offer.DiscountPrice,"buy","durable","sale_popup",""+Singleton<CUserInventory>.Instance.UserProfile.Gold,""+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,0,"card_pack_legendary","1",dataString);
			}
		}
	}
}
