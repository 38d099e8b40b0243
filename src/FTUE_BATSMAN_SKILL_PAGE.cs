/*
 * Batsman skill tutorial page. FTUECardManager turns its SkillPage child on and off, and the page
 * starts hidden.
 */
using UnityEngine;

public class FTUE_BATSMAN_SKILL_PAGE : CUIPage
{
	public GameObject SkillPage;

	public override void Initialize()
	{
		base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BATSMAN_SKILL;
		HidePage();
	}
}
