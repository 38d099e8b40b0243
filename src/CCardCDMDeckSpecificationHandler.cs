/*
 * Tracks a card shown in a deck specification view: it caches the CCardData on the same object,
 * gives it four zeroed attribute slots, and exposes their values and their total. A child
 * selection object doubles as the selected flag; ToggleSelection flips it and GetSelectionStatus
 * reads it.
 */
using UnityEngine;

public class CCardCDMDeckSpecificationHandler : MonoBehaviour
{
    public CCardCDMDeckSpecificationHandler selectedCard;        // This signifies if that card is selected

    private CCardData m_carddata;
    private bool isAlreadyPlayed;

    private Vector3 originalPosition;

    //UpgradeTime
    public GameObject m_processingObject;
    public GameObject m_selectionObject;
    public UIScrollView m_ScrollView;

    #region getter Setter functions:
    
    public CCardData getCardData()
    {
        if (m_carddata == null)
            m_carddata = GetComponent<CCardData>();
        return m_carddata;
    }
    #endregion

    // Use this for initialization
	void Start () 
    {
        selectedCard = this;
        m_carddata = GetComponent<CCardData>();
        // Replaces any existing attributes with four zeros, so TotalScore returns 0 until values
        // are written; GetAttributeValue accepts indices 0 to 3 after this.
        m_carddata.m_CardAttributes = new int[4];

        UIEventTrigger l_trigger = GetComponent<UIEventTrigger>();
        if (l_trigger != null)
        {
            // The release event is bound by method name, so renaming OnMouseDown breaks this
            // binding without a compile error.
            l_trigger.onRelease.Add(new EventDelegate(this, "OnMouseDown"));
        }
    }

    public void OnMouseDown()
    {
        DebugUtils.Log("On Mouse Down called ********************************* ");
    }

    public bool GetIsAlreadyPlayed()
    {
        return isAlreadyPlayed;
    }

    public void SetIsAlreadyPlayed(bool arg)
    {
        isAlreadyPlayed = arg;
    }

    public void ToggleSelection()
    {
        if (m_selectionObject.gameObject.activeSelf)
        {
            m_selectionObject.gameObject.SetActive(false);
        }
        else
        {
            m_selectionObject.gameObject.SetActive(true);
        }
    }

    public bool GetSelectionStatus()
    {
        return m_selectionObject.gameObject.activeSelf;
    }

    public int GetAttributeValue(int a_attribute)
    {
        // Reads m_carddata directly, so it needs Start to have run; getCardData fetches the
        // component lazily instead.
        return m_carddata.m_CardAttributes[a_attribute];
    }

    public int TotalScore()
    {
        int iTotal = 0;
        for (int i = 0; i < m_carddata.m_CardAttributes.Length; i++)
        {
            iTotal += m_carddata.m_CardAttributes[i];
        }
        
        return iTotal;
    }



}
