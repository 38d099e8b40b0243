/*
 * One mailbox row. SetItem binds it to a mail and its owning page; the row shows a serial number,
 * a countdown and a description, and routes its two buttons to the page's view and claim handlers.
 * Every frame, after updates, it refreshes the countdown and asks the page to remove it once no
 * seconds remain.
 */
using UnityEngine;

public class MailItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_descLabel;
    [SerializeField]
    private GameObject buttonObj0;
    [SerializeField]
    private GameObject buttonObj1;
    [SerializeField]
    private UILabel m_button0;
    [SerializeField]
    private UILabel m_button1;

    [SerializeField]
    private UILabel m_labelSerialNumber;
    [SerializeField]
    private UILabel m_labelTimeStamp;

    [SerializeField]
    private UISprite m_backGroundSprite;
    
    private CMail.MailData m_linkedMail;
    private CMailPage m_mailPage;

    public CMail.MailData LinkedMail
    {
        get
        {
            return m_linkedMail;
        }
    }

    /// <summary>
    /// Reads m_linkedMail every frame, so SetItem must run right after the row is created, as
    /// PostMailPurge does.
    /// </summary>
    void LateUpdate()
    {
        // If no page is set, an expired row stays on screen. Destroy in RemoveMail is deferred to
        // the end of the frame, so the label update below still runs for this row.
        if (MBSingleton<CGameTimer>.Instance.GetSecondsRemainingLeft(m_linkedMail.TimeStamp) <= 0)
        {
            if (m_mailPage != null)
            {
                m_mailPage.RemoveMail(this);
            }
        }
        m_labelTimeStamp.text = "Claim before : " + MBSingleton<CGameTimer>.Instance.GetTimeLeft(m_linkedMail.TimeStamp);
    }

    public void SetItem(CMail.MailData a_linkedMail, CMailPage a_MailPage, int a_serialNumber)
    {
        m_linkedMail = a_linkedMail;
        m_mailPage = a_MailPage;
        m_labelSerialNumber.text = a_serialNumber.ToString();

        //timestamp
        System.TimeSpan l_time = System.TimeSpan.FromSeconds(m_linkedMail.TimeStamp);

        m_labelTimeStamp.text = "Claim before : " + MBSingleton<CGameTimer>.Instance.GetTimeLeft(m_linkedMail.TimeStamp);
        switch (m_linkedMail.MailType)
        {
            case CMail.MailDataType.PlayerCard:
                int l_id = 0;
                string[] ids = a_linkedMail.Message.Split(',');
                try
                {
                    // Only the first comma-separated value is read. On a parse error the id stays
                    // 0, and id 0 is then used to look up the name.
                    l_id = int.Parse(ids[0]);
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("MailItem: Failed to parse Int (playerID) from : " + m_linkedMail.Message + " || Exception message = " + ex.Message);
                }
                m_descLabel.text = "Player Card Received " + GetPlayerNameFromID(l_id) + ".";
                buttonObj0.SetActive(true);
                buttonObj1.SetActive(true);
                m_button0.text = "VIEW";
                m_button1.text = "CLAIM";
                break;
        }
    }


    private string GetPlayerNameFromID(int playerID)
    {
        return Singleton<CMasterTables>.Instance.GetPlayerDataById(playerID).m_DisplayName;
    }

    public void OnButton0()
    {
        m_mailPage.ViewCard(this);
    }

    public void OnButton1()
    {
        m_mailPage.ClaimCard(this);
        RefreshList();
    }

    private void RefreshList()
    {
    }
}
