/*
 * Shows, fills and hides a promotional offer sticker, using either the promotion values held by
 * the game state machine or a store tab's values. When a time differs from the zero time string,
 * the promotion counts as timed; otherwise item counts decide. ActivateOfferTag shows the sticker
 * and hides it again at once if the promotion has already ended. UpdateOfferTextElements fills the
 * labels. FixedUpdate keeps rewriting the countdown label while the game is in the store or main
 * menu state, and hides the sticker once the countdown reads "0".
 */
using UnityEngine;

public class COfferTagHandler : CObjectBehaviour
{
    public GameObject m_OfferTag;
    public GameObject m_TimerIcon;
    public UILabel m_Label1;
    public UILabel m_Label2;
    public UILabel m_Label3Timer;

    public void ActivateOfferTag()
    {
        m_OfferTag.SetActive(true);
        // The time check needs both start and end times set; with only one of them set, the
        // item-count check below is used instead.
        if (CGameFSM.Instance.m_PromoValue.m_startTime != "00/00/00,00:00:00" &&
            CGameFSM.Instance.m_PromoValue.m_endTime != "00/00/00,00:00:00")
        {
            if (MBSingleton<CGameTimer>.Instance.IsTimePassed(CGameFSM.Instance.m_PromoValue.m_endTime))
            {
                DeactivateOfferTag();
            }
        }
        else if (CGameFSM.Instance.m_PromoValue.m_availableItems <= 0 &&
            CGameFSM.Instance.m_PromoValue.m_remainingItems <= 0)
        {
            DeactivateOfferTag();
        }

    }

    /// <summary>
    /// With no tab value, the labels come from the global promotion; otherwise they come from the
    /// given tab. The icon is hidden first and turned on only when a time string is shown.
    /// </summary>
    public void UpdateOfferTextElements(CTabContentValue a_TabContentVal = null)
    {
        if (a_TabContentVal == null)
        {

            m_Label1.text = CGameFSM.Instance.m_PromoValue.m_inStoreStickerHeaderText;
            m_Label2.text = CGameFSM.Instance.m_PromoValue.m_inStoreSticketDescriptionText;
            m_TimerIcon.SetActive(false);
            // A set start time wins over item counts, so the label shows the time text even when
            // items are also available.
            if (CGameFSM.Instance.m_PromoValue.m_startTime != "00/00/00,00:00:00")
            {
                m_Label3Timer.text = CGameFSM.Instance.m_PromoValue.m_startTime;
                m_TimerIcon.SetActive(true);
            }
            else if (CGameFSM.Instance.m_PromoValue.m_availableItems > 0)
            {
                // The count path shows the remaining items: with available 10 and remaining 4, the
                // label reads "4".
                m_Label3Timer.text = CGameFSM.Instance.m_PromoValue.m_remainingItems.ToString();
                m_TimerIcon.SetActive(false);
            }
            else if (CGameFSM.Instance.m_PromoValue.m_startTime != "00/00/00,00:00:00" &&
                CGameFSM.Instance.m_PromoValue.m_availableItems > 0)
            {
                m_Label3Timer.text = CGameFSM.Instance.m_PromoValue.m_startTime + " " + CGameFSM.Instance.m_PromoValue.m_remainingItems.ToString();
                m_TimerIcon.SetActive(true);
            }
        }
        else
        {
            m_Label1.text = a_TabContentVal.m_OfferSticker1Text;
            m_Label2.text = a_TabContentVal.m_OfferSticker2Text;
            m_TimerIcon.SetActive(false);
            if (a_TabContentVal.m_OfferEndTime != "00/00/00,00:00:00")
            {
                m_Label3Timer.text = a_TabContentVal.m_OfferEndTime;
                m_TimerIcon.SetActive(true);
            }
            else if (a_TabContentVal.m_AvailableItems > 0)
            {
                m_Label3Timer.text = CGameFSM.Instance.m_PromoValue.m_remainingItems.ToString();
                m_TimerIcon.SetActive(false);
            }
            else if (a_TabContentVal.m_OfferEndTime != "00/00/00,00:00:00" &&
                a_TabContentVal.m_AvailableItems > 0)
            {
                m_Label3Timer.text = a_TabContentVal.m_OfferEndTime + " " + a_TabContentVal.m_AvailableItems;
                m_TimerIcon.SetActive(true);
            }
        }
      

    }

    public void DeactivateOfferTag()
    {
        m_OfferTag.SetActive(false);
    }

    /// <summary>
    /// This runs on every physics step, so for a timed promotion it replaces the countdown label
    /// each step and overwrites any text set there by UpdateOfferTextElements.
    /// </summary>
    void FixedUpdate()
    {
        if (CGameFSM.Instance != null)
        {
            if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE ||
                CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
            {
                if (CGameFSM.Instance.m_PromoValue.m_startTime != "00/00/00,00:00:00" &&
                    CGameFSM.Instance.m_PromoValue.m_endTime != "00/00/00,00:00:00")
                {
                    m_Label3Timer.text = MBSingleton<CGameTimer>.Instance.GetTimeLeftForPromoNew(CGameFSM.Instance.endTime);
                    // The sticker hides only on the exact string "0"; any other text from the
                    // timer keeps it shown.
                    if (m_Label3Timer.text == "0")
                    {
                        DeactivateOfferTag();
                    }
                }
                else if (CGameFSM.Instance.m_PromoValue.m_availableItems <= 0 &&
            CGameFSM.Instance.m_PromoValue.m_remainingItems <= 0)
                {
                    DeactivateOfferTag();
                }
            }
        }
    }
}
