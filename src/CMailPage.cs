/*
 * Shows the player's mailbox as a grid of MailItem rows built from CMail.Instance.LstMails, and
 * lets the player view or claim the player card attached to each mail. On start it purges old
 * mails and queues a save of the mail collection. When the local-only debug flag is on and the
 * device is online, it waits for the network to be free both before and after that save.
 * PostMailPurge rebuilds the rows from scratch: it destroys everything tracked in createdObjects,
 * waits a frame, then creates one row per mail. Claiming a card or a mail expiring goes through
 * RemoveMail, which edits the shared list, queues a save and starts another rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CMailPage : CUIPage
{
    public GameObject m_MailItem;
    public GameObject m_ViewCardPopup;
    public CCardData m_PlayerCard;

    /// <summary>
    /// Row whose card the view popup shows. It is set only when ViewCard resolves player data, and
    /// ClaimCardClickedFromViewPopup reuses it.
    /// </summary>
    private MailItem m_ViewedItem;

    /// <summary>
    /// Assigned in PostMailPurge before any row exists, so RemoveMail, which is reached from rows,
    /// finds it set.
    /// </summary>
    private UIGrid grid;
    
    /// <summary>
    /// Tracks every row that PostMailPurge creates, so the next rebuild or ExitPage can destroy all
    /// of them.
    /// </summary>
    private List<GameObject> createdObjects = new List<GameObject>();

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.MAILBOX_PAGE;
    }
    
    public void DoBeforeEntering()
    {
    }

    public void DoBeforeExiting()
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        StartCoroutine(PurgeMailsOnFreeNetwork());
    }
    
    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
        }
    }

    public void RefreshMailList()
    {
        StartCoroutine(PostMailPurge());
    }

    private IEnumerator PostMailPurge()
    {
        grid = GetComponentInChildren<UIGrid>();
    
		if (m_MailItem != null)
		{
		    //purge first
		    if (createdObjects != null)
		    {
		        for (int i = 0; i < createdObjects.Count; i++)
		        {
		            // Destroys the old rows immediately so they are gone before new ones are added
		            // under the same grid. The yield below then gives NGUI a frame before the
		            // rebuild.
		            NGUITools.DestroyImmediate(createdObjects[i]);
		        }
		        createdObjects.Clear();
		    }
		
		    yield return null;
		
		    //create them again.......
		    for (int i = 0; i < CMail.Instance.LstMails.Count; i++)
		    {
		        
		        GameObject obj = NGUITools.AddChild(grid.gameObject, m_MailItem);
		        createdObjects.Add(obj);
		        MailItem mailItem = obj.GetComponent<MailItem>();
		        // Serial numbers start at 1, so the first mail shows 1.
		        mailItem.SetItem(CMail.Instance.LstMails[i], this, i + 1);
		        // Reparents the row and resets it to unit scale and zero position; the grid's
		        // Reposition one frame later lays the rows out.
		        obj.transform.parent = grid.transform;
		        obj.transform.localScale = Vector3.one;
		        obj.transform.localPosition = Vector3.zero;
		    }
		}
		else
		{
			DebugUtils.Log ("Could not load MailItem Prefab");
		}
    
        yield return null;
        grid.Reposition();
    }

    public void ExitPage()
    {
        //removing all children
        for (int i = createdObjects.Count - 1; i >= 0; i--)
        {
            Destroy(createdObjects[i]);
        }
        createdObjects.Clear();
    }

    private IEnumerator SetActiveDelayed()
    {
        foreach (GameObject go in createdObjects)
        {
            NGUITools.SetActive(go, false);
        }

        yield return null;

        foreach (GameObject go in createdObjects)
        {
            NGUITools.SetActive(go, true);
        }
    }

    public void ClaimCard(MailItem a_mailItem)
    {
        // Only player-card mails are handled here; a mail of any other type is left unchanged.
        switch (a_mailItem.LinkedMail.MailType)
        {
            case CMail.MailDataType.PlayerCard:
                //look for space ?
                if (Singleton<CUserInventory>.Instance.PendingGiftCards.CanPushCard())
                {
                    //extract card from mailbox
                    Singleton<CUserInventory>.Instance.PendingGiftCards.MoveFromMailToInventory(a_mailItem.LinkedMail);

                    //delete the mail
                    RemoveMail(a_mailItem);
	                    CMainMenuPage.Instance.m_TopBarScriptScript.StartInventorySlotAnimation(true);
						CMainMenuPage.Instance.m_TopBarScriptScript.UpdateTopBar(true);
                }
                else
                {
				   //Display POPUP Claim ERROR!!!
                	CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowInventoryFullHandlePopUp);
                    DebugUtils.Log("Failed to accept card, inventory is full");
                }
                break;
        }
    }

    public void ViewCard(MailItem a_mailItem)
    {
        NGUITools.SetActive(m_ViewCardPopup, true);
        CPlayerData l_playerData = null;
        if (a_mailItem.LinkedMail != null)
        {
            int l_teamID = -1;
            int l_playerID = -1;
            try
            {
                // Message holds comma-separated ids: the first is the team id and an optional
                // second is the player id. For example, "12,7" gives team 12 and player 7, while
                // "12" leaves the player id at -1. A part that is not a number throws and is
                // caught below, which leaves the popup open with its previous card data.
                string[] ids = a_mailItem.LinkedMail.Message.Split(',');
                l_teamID = int.Parse(ids[0]);
                if (ids.Length > 1)
                {
                    l_playerID = int.Parse(ids[1]);
                }
                
                //convert the string into the id
                l_playerData = Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(l_teamID, l_playerID);
                if (l_playerData != null)
                {
				    m_PlayerCard.SetDataToCard(l_playerData, 0);
                    m_ViewedItem = a_mailItem;
                }
                else
                {
                    DebugUtils.Log("Failed to get Player card from ID: " + l_teamID);
                }
            }
            catch (System.Exception ex)
            {
                DebugUtils.Log("Int Parse Err: " + ex.Message + ". BAD MAIL!!!");
            }
        }
    }

    public void CloseViewCardPopup()
    {
        NGUITools.SetActive(m_ViewCardPopup, false);
    }

    public void ClaimCardClickedFromViewPopup()
    {
        // m_ViewedItem is set only after a successful ViewCard, so this claims the last card that
        // was viewed.
        ClaimCard(m_ViewedItem);
    }

    public void RemoveMail(MailItem a_mailItem)
    {
        //delete it from list
        DebugUtils.Log("Removing Mail", 3, DebugCategory.USER4);
        // Removes the mail from the shared list before the save is queued, so the save sees the
        // list without it; LinkedMail is still read below for its type.
        CMail.Instance.LstMails.Remove(a_mailItem.LinkedMail);

        //delete UI element
        Destroy(a_mailItem.gameObject);
        grid.repositionNow = true;
        //sync it
        switch (a_mailItem.LinkedMail.MailType)
        {
            case CMail.MailDataType.PlayerCard:
                Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserMailInventoryProfile);
                break;
        }
		// The rebuild also destroys the remaining rows and numbers them again from 1.
		RefreshMailList ();
	}

    private IEnumerator PurgeMailsOnFreeNetwork()
    {
        // The waits happen only when the local-only debug setting is on and the network is online;
        // otherwise the purge runs at once.
        if (CDebugSettings.Instance.m_bLoadOnlyFromLocal && Singleton<NetworkManager>.Instance.IsOnline)
        {
            while (!Singleton<NetworkManager>.Instance.IsNetworkFree) { yield return null; }
        }

        CMail.Instance.PurgeOldMails(true);
        Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserMail);
        yield return null;

        if (CDebugSettings.Instance.m_bLoadOnlyFromLocal && Singleton<NetworkManager>.Instance.IsOnline)
        {
            while (!Singleton<NetworkManager>.Instance.IsNetworkFree) { yield return null; }
        }

        StartCoroutine(PostMailPurge());
    }

    #region Popup Handler

    private void ShowInventoryFullHandlePopUp(CUIPage a_page)
    {
		string message = "You are running out of inventory space. Buy more inventory space from the Store to hold more cards";
		string title = "INVENTORY FULL";
		CGenericPopupPage popup = (a_page as CGenericPopupPage);
		popup.ShowPopUp(message, CGenericPopupPage.eMessageType.Info, title,
		 	CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		// The inventory-full message is informational only, so the cancel button is hidden.
		popup.m_CancleButton.SetActive(false);
    }

    #endregion

	public void OnCloseButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.MAILBOX_PAGE);
	}
	#region PopUp
	//=================================================================================	
	#region POP-UP_BUTTON
	
	private void InventoryPopUp_SellCards()
	{
	}
	
	private void InventoryPopUp_BuyInventory()
	{
	}
	#endregion POP-UP_BUTTON
	//=================================================================================	
	#endregion
}
