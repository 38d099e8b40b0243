/*
 * Starter pack reveal page. On start it fills the card slots with inventory cards whose player IDs
 * are in the economy table's first-eleven list. The button first flips every card and changes its
 * label to DONE. Once every card reports opened, the next tap runs the listener given to
 * SetListener.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CFTUEStarterPackOpen : CUIPage
{
    private System.Action m_Listner = null;
    public List<CCardData> m_CardDataList;
    public List<CFlipCard> m_FlipCardList;
    public UILabel m_OpenCardPackButtonLabel;

    /// <summary>
    /// Assigned in Initialize; if several pages initialize, the last one is kept.
    /// </summary>
    public static CFTUEStarterPackOpen Instance;

    private List<CInventoryItem> myFirstCards = null;

    public UILabel m_InfoText;

    public override void Initialize()
    {
        base.Initialize();
        Instance = this;
        m_PageId = EUIPageId.FTUE_STARTER_PACK_OPEN;
        m_OpenCardPackButtonLabel.text = "OPEN ALL CARDS";
    }


    protected override void OnStart()
    {
        base.OnStart();
        SetDataOnCard();
    }

    protected override void OnStop()
    {
        base.OnStop();
        myFirstCards.Clear();
        myFirstCards = null;
    }

    public void SetListener(System.Action aListener)
    {
        m_Listner = aListener;
    }

    public void OnTapped()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);

        // During the open-all-cards tutorial step, the highlight is removed before the tap is
        // handled.
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourOpenAllCards, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }

        // A tap while any card is closed flips them all; the listener runs only on a later tap
        // after every card is open.
        if (!IsAllCardOpened())
        {
            CUploadMyTeamInfoOnServer.isUserLoginInFirstTime = true;
            OpenAllCards();
            m_OpenCardPackButtonLabel.text = "DONE";
            m_InfoText.gameObject.SetActive(false);
        }
        else
        {
            if (m_Listner != null)
            {
                m_Listner();
            }
        }
    }

    public void SetDataOnCard()
    {
        // The ID list is copied, so removing matched IDs below leaves the table's list untouched.
        List<int> aFitst11CardIDs = new List<int>(Singleton<CMasterTables>.Instance.EconomyValuesInstance.FirstElevenIDS.ToList());
        DebugUtils.Log("aFirst11CardIDs==>  " + aFitst11CardIDs.Count, 3, DebugCategory.USER4);

        myFirstCards = new List<CInventoryItem>();

        foreach (CInventoryItem lInventoryItem in Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.None))
        {

            // Each matched ID is removed so a second card of the same player is not taken;
            // example: when the eleventh match empties the list, Count is 0 and the loop breaks.
            if (aFitst11CardIDs.Contains(lInventoryItem.m_Player.m_Id))
            {
                myFirstCards.Add(lInventoryItem);
                aFitst11CardIDs.Remove(lInventoryItem.m_Player.m_Id);
            }
            if (aFitst11CardIDs.Count <= 0)
            {
                break;
            }

        }

        // Slots are filled only when at least 11 cards matched; otherwise they keep their previous
        // data.
        if (myFirstCards.Count >= 11)
        {
            for (int i = 0; i < 11; i++)
            {
                m_CardDataList[i].SetDataToCard(myFirstCards[i].m_Player, 0);
            }
        }
        else
        {
            DebugUtils.Log("First Starter Pack Less Then 11 Cards...");
        }
    }


    public void OpenAllCards()
    {
        for (int i = 0; i < m_FlipCardList.Count; i++)
        {
            if (m_FlipCardList[i] != null)
            {
                m_FlipCardList[i].OnCardClicked();
            }
        }
    }

    public void OpenCardAnimationDone()
    {
        if (IsAllCardOpened())
        {
            m_OpenCardPackButtonLabel.text = "DONE";
            m_InfoText.gameObject.SetActive(false);
        }
    }

    public bool IsAllCardOpened()
    {
        bool isAllCardOpened = true;
        for (int i = 0; i < m_FlipCardList.Count; i++)
        {
            // A card counts as open when GetState returns true; an empty flip list counts as all
            // opened.
            if (!m_FlipCardList[i].GetState())
            {
                isAllCardOpened = false;
                break;
            }
        }
        return isAllCardOpened;
    }
}
