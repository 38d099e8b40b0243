/// <summary>
/// Tracks the runs and balls faced by one pair of batsmen, adding each delivery's values through
/// SetpartnershipRun. It records at creation whether the user's side was batting.
/// CheckForPartnershipObject matches the pair in either order, so IDs 3 and 7 match a query of 7
/// and 3.
/// </summary>
public class CPartnership 
{
	public int m_iBatsmanID1;
	public int m_iBatsmanID2;
	public int m_iBallFaced;
	public int m_iRunScored;
	public bool m_userBatting;

	public CPartnership(int a_iBatsmanID1,int a_iBatsmanID2)
	{
		m_iBatsmanID1 = a_iBatsmanID1;
		m_iBatsmanID2 = a_iBatsmanID2;
		m_iBallFaced = 0;
		m_iRunScored = 0;
		m_userBatting = CGameSettings.IsPlayerBatting;
	}

	public void SetpartnershipRun(int a_runscored,int a_ballFaced)
	{
		m_iRunScored = m_iRunScored + a_runscored;
		m_iBallFaced = m_iBallFaced + a_ballFaced;
	}

	public int GetpartnershipRun()
	{
		return m_iRunScored;
	}
	
	public bool CheckForPartnershipObject(int a_iBatsmanID1,int a_iBatsmanID2)
	{
		if( (m_iBatsmanID1 == a_iBatsmanID1 && m_iBatsmanID2 == a_iBatsmanID2) ||
		   (m_iBatsmanID1 == a_iBatsmanID2 && m_iBatsmanID2 == a_iBatsmanID1))
		{
			return true;
		}
		
		return false;
	}
}
