using UnityEngine;

/// <summary>
/// this script is attached to the card data gameObject its storing the details of each player card
/// </summary>
public class RewardCard : MonoBehaviour
{
    private CCardData m_linkedCardData;       //store data about each player card while reward time
    public int id;

    void Awake()
    {
        // Taken once in Awake, so the CCardData child must exist before this card wakes.
        m_linkedCardData = GetComponentInChildren<CCardData>();  // get the data of the card attached to gameObject
    }

    //**Buttons**//
    /// <summary>
    /// RewardCard is Where to get Player info for comparison of reward value next
    /// </summary>
    public void CardSelected()
    {
        CRewardSelectionPage.Instance.SelectedCard(m_linkedCardData.getPlayerData());
    }

    /// <summary>
    /// to set the front face of the card depending on the reward Selection
    /// </summary>
    public void SetCardData()
    {
        
        CRewardSelectionPage.Instance.SetCardData(id);
    }
}
