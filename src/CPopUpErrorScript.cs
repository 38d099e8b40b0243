using UnityEngine;

/// <summary>
/// Error popup. The caller sets the title and message and switches on the action buttons that fit
/// the error.
/// </summary>
public class CPopUpErrorScript : MonoBehaviour {

    public UILabel m_MessageLable;
    public UILabel m_TitleLable;

    public GameObject m_BurnCardButtonObject;
    public GameObject m_BuyGoldButtonObject;
    public GameObject m_BuyInventorySlotButtonObject;
    public GameObject m_CancelButtonObject;
    public GameObject m_SilverButtonObject;

    /// <summary>
    /// Show burn card Pop up error
    /// </summary>
    /// <param name="a_arg">if its true , then it will show the proper popup for burn card</param>
    public void ShowBurnCardPopUpError( bool a_arg )
    {
        NGUITools.SetActive( m_BurnCardButtonObject , a_arg );

    }

    /// <summary>
    /// Show Buy Gold Pop up Error
    /// </summary>
    /// <param name="a_arg"> if its true , then it will show the proper popup for Buy Gold </param>
    public void ShowBuyGoldPopUpError( bool a_arg )
    {
        NGUITools.SetActive( m_BuyGoldButtonObject , a_arg );
    }


    /// <summary>
    /// Show Buy Inventory Pop up Error
    /// </summary>
    /// <param name="a_arg"> if its true , then it will show the proper popup for Inventory </param>
    public void ShowBuyInventoryPopUpError( bool a_arg )
    {
        NGUITools.SetActive( m_BuyInventorySlotButtonObject , a_arg );

    }

    public void SetErrorMessage( string a_msg )
    {
        m_MessageLable.text = a_msg;
    }

    public void SetErrorTitle( string a_title )
    {
        m_TitleLable.text = a_title;
    }

    /// <summary>
    /// This is the only button here with a null check, so prefabs without a silver button can still
    /// use this popup.
    /// </summary>
    public void ShowLackOfSilverError( bool a_arg )
    {
        if ( m_SilverButtonObject != null )
        {
            NGUITools.SetActive( m_SilverButtonObject , a_arg );
        }
        
    }

}
