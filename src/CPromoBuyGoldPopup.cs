/*
 * Drives a buy-gold popup: it shows the gold that the pending purchase needs and the player's
 * current gold, then builds one button per gold tab entry and fills each button with store prices.
 * Without a store product list, the buttons show the plain gold amounts instead.
 * UpdateBuyGoldPopupInfo is the entry point. It caches the store product list that
 * InstantiateGoldButtons and UpdateGoldButtonDetails branch on, and it starts LoadGoldContent,
 * which sets m_NoOfGolds and the sorted tab contents before any button is made. A button click
 * ends in OnGoldTypeSelected, which passes the chosen gold type to the shared purchase handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CPromoBuyGoldPopup : CObjectBehaviour
{
    private PromoCampaign m_PromoCampaignValues;
    public UILabel m_RequiredGold;
    public UILabel m_YourGold;
	/// <summary>
	/// Button components, kept in the same order as the sorted tab contents, so index i here
	/// matches m_Contents[i] and qty[i].
	/// </summary>
	public List<CGoldButtonsContents> m_ListGoldButtonObject;
    public GameObject m_GoldGridObject;
	public UIGrid m_GoldGrid;
    public CTabValues m_GoldTabValues;
    /// <summary>
    /// Number of gold tab entries; it stays 0 until LoadGoldContent has run.
    /// </summary>
    private int m_NoOfGolds;

    /// <summary>
    /// Gold amount for each button index, read from the economy table on every access.
    /// </summary>
    public int[] qty
    {
        get { return Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold;}
    }
    private List<IAPProduct> m_productList_IAP;

    /// <summary>
    /// Set only inside UpdateBuyGoldPopupInfo, so Instance is null until that method has run once.
    /// </summary>
    private static CPromoBuyGoldPopup m_Instance;
    public static CPromoBuyGoldPopup Instance
    {
        get { return m_Instance; }
    }

    public void UpdateBuyGoldPopupInfo(int a_RequiredGold = 0)
    {
        // Registering here rather than in Awake means the static Instance points at whichever
        // popup was filled most recently.
        m_Instance = this;
        
        m_PromoCampaignValues = CGameFSM.Instance.m_PromoValue;
        DebugUtils.Log("CPromoBuyGoldPopup CALLED !!!!!2222");
        // This cached list decides which branch the later button methods take; a null list means
        // store prices are unavailable.
        m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
        UpdaterBuyGoldPopupTopBar(a_RequiredGold);
        m_YourGold.text = Singleton<CUserInventory>.Instance.UserProfile.Gold.ToString();
        // The coroutine is started by name, which is the form that the name-based StopCoroutine in
        // LoadGoldContent refers to.
        StartCoroutine("LoadGoldContent");
    }

    private IEnumerator LoadGoldContent()
    {
        // Waits one second before reading CPurchaseCommonFlowPage.Instance, so that page's gold
        // tab values are read only after this delay.
        yield return new WaitForSeconds(1.0f);
        m_GoldTabValues = CPurchaseCommonFlowPage.Instance.m_GoldTabValues;
        // Sorts ascending by m_ItemOrderNo, so button i always shows the entry with the i-th
        // smallest order number.
        m_GoldTabValues.m_Contents = m_GoldTabValues.m_Contents.OrderBy(x => x.m_ItemOrderNo).ToList();
        m_NoOfGolds = m_GoldTabValues.m_Contents.Count;
        InstantiateGoldButtons();
        StopCoroutine("LoadGoldContent");
    }

	/// <summary>
	/// Creates the buttons only when the grid is still empty, so a second call reuses the existing
	/// children and only refreshes their contents.
	/// </summary>
	private void InstantiateGoldButtons()
    {
		if (m_ListGoldButtonObject == null)
		{
			m_ListGoldButtonObject = new List<CGoldButtonsContents>();
		}
        if (m_productList_IAP != null)
        {
			if (m_GoldGrid.GetChildList ().size <= 0)
			{
				// With a store list, the button count is capped by both sizes: for example, 5 tab
				// entries and 3 store products give 3 buttons.
				for (int i = 0; i < m_NoOfGolds && i < m_productList_IAP.Count; i++)
				{
					GameObject lobjDynamicObject = NGUITools.AddChild(m_GoldGrid.gameObject, m_GoldGridObject);
					m_ListGoldButtonObject.Add(lobjDynamicObject.GetComponent<CGoldButtonsContents>());
				}
			}
        }
		else
		{
			if (m_GoldGrid.GetChildList ().size <= 0)
			{
				for (int i = 0; i < m_NoOfGolds; i++)
				{
					GameObject lobjDynamicObject = NGUITools.AddChild(m_GoldGrid.gameObject, m_GoldGridObject);
					m_ListGoldButtonObject.Add(lobjDynamicObject.GetComponent<CGoldButtonsContents>());
				}
			}
		}
		// Contents are filled after every button exists, and repositioning waits for end of frame
		// so the grid lays out the new children.
		UpdateGoldButtonDetails();
		StartCoroutine(ResetGoldGrid ());
    }

	/// <summary>
	/// For each button, this looks up a product and a cash item by a fixed product id per index.
	/// Only indices 0 to 4 have ids, so a sixth button keeps a null product and is skipped. The
	/// button gets the cash item's price, the product's price, its gold amount and its tab content.
	/// </summary>
	public void UpdateGoldButtonDetails()
    {
        if (m_productList_IAP != null)
        {
            for (int i=0; i< m_NoOfGolds && i < m_productList_IAP.Count; i++)
            {
                IAPProduct productItem = null;
                IAPProduct cashItem = null;

                if (i == 0)
                {
                    productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10010_1");
                    cashItem = m_productList_IAP.FirstOrDefault(item => item.productId == "dum115");
                }
                else if (i == 1)
                {
                    productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10020_1");
                    cashItem = m_productList_IAP.FirstOrDefault(item => item.productId == "dum116");
                }
                else if (i == 2)
                {
                    productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10060_1");
                    cashItem = m_productList_IAP.FirstOrDefault(item => item.productId == "dum115");
                }
                else if (i == 3)
                {
                    productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10030_1");
                    cashItem = m_productList_IAP.FirstOrDefault(item => item.productId == "dum118");
                }
                else if (i == 4)
                {
                    productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10050_1");
                    cashItem = m_productList_IAP.FirstOrDefault(item => item.productId == "dum119");
                }

                if (productItem != null)
                {
                    if (m_ListGoldButtonObject[i] != null)
                    {
						string actualGold = productItem.price;
						string cashGold = cashItem.price;
						// qty[i] and m_Contents[i] use the button's index, so both must hold at
						// least as many entries as there are buttons.
						m_ListGoldButtonObject [i].SetParameters (i, qty [i], cashGold, actualGold, m_GoldTabValues.m_Contents [i]);
                        // The delegate's first parameter is read from the button's m_id field, so
                        // OnGoldTypeSelected receives that button's id when it is clicked.
                        EventDelegate el = new EventDelegate(this, "OnGoldTypeSelected");
                        el.parameters[0].field = "m_id";
                        el.parameters[0].obj = m_ListGoldButtonObject[i];
                        m_ListGoldButtonObject[i].AddEventDelegate(el);
                    }
                }
            }
        }
        else
        {
            // Fallback with no store list: both price strings become the gold amount (for example,
            // qty[1] = 250 shows "250" twice), and m_id is set here directly.
            for (int i = 0; i < m_NoOfGolds; i++)
            {
                if (m_ListGoldButtonObject[i] != null)
                {
                    m_ListGoldButtonObject[i].SetParameters (i, qty [i], "" + qty [i], "" + qty [i], m_GoldTabValues.m_Contents [i]);
                    m_ListGoldButtonObject[i].m_id = i;
                }
            }
            DebugUtils.Log("InApp product list is NULL");
        }
    }

	/// <summary>
	/// Waiting for end of frame lets the newly added children settle before Reposition runs.
	/// Toggling each button off and on again then re-runs its enable handling.
	/// </summary>
	IEnumerator ResetGoldGrid()
    {
        yield return new WaitForEndOfFrame();
		m_GoldGrid.Reposition ();
        for (int i = 0; i < m_ListGoldButtonObject.Count; i++)
		{
			NGUITools.SetActive(m_ListGoldButtonObject[i].gameObject, false);
			NGUITools.SetActive(m_ListGoldButtonObject[i].gameObject, true);
        }
    }

    /// <summary>
    /// Maps button ids 0 to 4 onto the purchase types GoldBag, GoldKit, GoldPot, GoldBox and
    /// GoldPlanet. Any other id stays None. Nothing happens if the purchase flow page is not open.
    /// </summary>
    void OnGoldTypeSelected(int a_ID)
    {
        DebugUtils.Log("Selected Gold ID : - " + a_ID);
        CPurchaseCommonFlowPage thelPageLogic = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage;
        if (thelPageLogic != null)
        {
            CDynamicPopupPurchaseHandler.EPurchaseType PurchaseType = CDynamicPopupPurchaseHandler.EPurchaseType.None;
            switch (a_ID)
            {
                case 0:
                    PurchaseType = CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag;
                    break;
                case 1:
                    PurchaseType = CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit;
                    break;
                case 2:
                    PurchaseType = CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot;
                    break;
                case 3:
                    PurchaseType = CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox;
                    break;
                case 4:
                    PurchaseType = CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet;
                    break;
                default:
                    break;
            }
            // Removing the handler before adding it keeps repeated clicks from stacking extra
            // subscriptions of the same page handler.
            MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseItemButtonClicked -= thelPageLogic.ShowPopupOfType;
            MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseItemButtonClicked += thelPageLogic.ShowPopupOfType;
            // The insufficient-gold popup type is sent along with the chosen purchase type and the
            // button id.
            MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.InSufficentGold, PurchaseType, a_ID);
        }
    }

    /// <summary>
    /// Chooses the required-gold text from the handler's current purchase type. The four packs map
    /// to price indices 0 to 3, the epic pack shows nothing and inventory slots use the next slot
    /// price. Every other type shows a_RequiredGold, which is "0" when the caller passes nothing.
    /// </summary>
    private void UpdaterBuyGoldPopupTopBar(int a_RequiredGold = 0)
    {
        switch (MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType)
        {
            case CDynamicPopupPurchaseHandler.EPurchaseType.AMATEUR_PACK:
                m_RequiredGold.text = PriceForCardPacks(0);
                break;
            case CDynamicPopupPurchaseHandler.EPurchaseType.PRO_PACK:
                m_RequiredGold.text = PriceForCardPacks(1);
                break;
            case CDynamicPopupPurchaseHandler.EPurchaseType.PREMIER_PACK:
                m_RequiredGold.text = PriceForCardPacks(2);
                break;
            case CDynamicPopupPurchaseHandler.EPurchaseType.SUPER_PACK:
                m_RequiredGold.text = PriceForCardPacks(3);
                break;
            case CDynamicPopupPurchaseHandler.EPurchaseType.EPIC_PACK:
                m_RequiredGold.text = string.Empty;
                break;
            case CDynamicPopupPurchaseHandler.EPurchaseType.InventorySlots:
                m_RequiredGold.text = PriceForInventory().ToString();
                break;
            default:
                m_RequiredGold.text = a_RequiredGold.ToString();
                break;
        }
    }

    /// <summary>
    /// Reloads the store list before choosing. Only index 4 can take a store price, read by list
    /// position. All other indices read column 1 of the handler's price table; for example,
    /// PriceForCardPacks(2) returns price[2,1] as text.
    /// </summary>
    private string PriceForCardPacks(int a_ProductID)
    {
        string lstrPrice = string.Empty;

        m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
        if (m_productList_IAP != null)
        {
            IAPProduct productItem = null;
            // a_ProductID is compared first, and the store list is indexed only when it holds
            // more than a_ProductID entries.
            if (a_ProductID == 4 && m_productList_IAP.Count > a_ProductID && m_productList_IAP[a_ProductID] != null)
            {
                productItem = m_productList_IAP[a_ProductID];
                if (productItem != null)
                {
                    lstrPrice = productItem.price;
                }
            }
            else
            {
                lstrPrice = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.price[a_ProductID, 1].ToString();
            }
        }
        else
        {
            lstrPrice = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.price[a_ProductID, 1].ToString();
        }
        return lstrPrice;
    }

    /// <summary>
    /// The price depends on how many slots the player has already bought, so it can rise after each
    /// purchase.
    /// </summary>
    public int PriceForInventory()
    {
        int RequiredPrice = Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);
        return RequiredPrice;
    }
}
