/*
 * Shows a stack of completed-objective cards. ShowCompletedObjectives copies the list and creates
 * the first card, and each new card slides up while pushing the earlier ones up one step. When the
 * newest card's tween completes, the next card is created. After the last one, HideObjectives runs
 * every 3 s and lowers the newest remaining card, moving the rest down with it. Each card reports
 * when it is back at rest; once all shown cards have done so, the cards are destroyed and the page
 * removes itself from the UI manager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using LORROTEC;

public class CObjectivePopUpPage : CUIPage
{
	public bool m_IsInGame;

	string												m_FileName;
	List<Tuple<bool, CObjectiveNode>>					m_LstOfObjective;
	int													m_CountShown;
	int													m_CountHidden;

	List<CObjectivePopUpItem>							m_LstOfItems;

	public override void Initialize ()
	{
		base.Initialize();

		m_PageId = CUIPage.EUIPageId.OBJECTIVE_POPUP_PAGE;
		m_LstOfItems = new List<CObjectivePopUpItem>();
		// The prefab name depends on m_IsInGame, so that flag must be set before Initialize.
		m_FileName = Path.Combine(CGameSettings.UIAssetPath, m_IsInGame ? "OBJECTIVE_POPUP_PAGE_ITEM_IN_GAME" : "OBJECTIVE_POPUP_PAGE_ITEM");
	}

	public void ShowCompletedObjectives(List<Tuple<bool, CObjectiveNode>> aLstOfCompletedObjectiveToShow)
	{
		m_CountShown = 0;
		m_CountHidden = 0;

		m_LstOfObjective = new List<Tuple<bool, CObjectiveNode>>();
		m_LstOfObjective.AddRange(aLstOfCompletedObjectiveToShow);

		CreateObjective(Objectivehidden, ObjectiveTweenCompleted);
	}

	void CreateObjective(System.Action aObjectiveHidden, System.Action aTweenCompleted = null)
	{
		// PC builds create no cards at all.
		if(CDebugSettings.Instance.RunningForPCBuild == true)
		{		
			return;
		}

		GameObject l_GO = UnityEngine.Resources.Load(m_FileName) as GameObject;
		CObjectivePopUpItem l_Obj = NGUITools.AddChild(gameObject, l_GO).GetComponent<CObjectivePopUpItem>();

		// With a 1280x720 screen and a 400-wide card, 1280/720*720 = 1280, and (1280-400)/2 = 440
		// becomes the card's x.
		float l_addition = ((float)Screen.width / (float)Screen.height * 720.0f - (float)l_Obj.m_widget.width)/2.0f;

		l_Obj.m_PositionTweener.from = new Vector3(l_addition, l_Obj.m_PositionTweener.from.y, l_Obj.m_PositionTweener.from.z);
		l_Obj.m_PositionTweener.to = new Vector3(l_addition, l_Obj.m_PositionTweener.to.y, l_Obj.m_PositionTweener.to.z);
		
		l_Obj.transform.localPosition = l_Obj.m_PositionTweener.from;

		// Item1 true marks a daily objective; false marks an achievement.
		string type = m_LstOfObjective[m_CountShown].Item1 ? "Daily Objective : " : "Achievements : ";
		l_Obj.SetLabels(type + m_LstOfObjective[m_CountShown].Item2.m_ObjectiveName, m_LstOfObjective[m_CountShown].Item2.m_StringToShow, aObjectiveHidden);
		l_Obj.MoveUpObjective(aTweenCompleted);

		// Older cards move up without a callback, so only the new card's tween moves the queue on.
		foreach(CObjectivePopUpItem objective in m_LstOfItems)
		{
			objective.MoveUpObjective();
		}

		m_LstOfItems.Add(l_Obj);
		m_CountShown += 1;
	}

	void Objectivehidden()
	{
		m_CountHidden += 1;

		// The page is destroyed once as many cards have returned to rest as were shown.
		if(m_CountHidden >= m_CountShown)
		{
			SelfDestroy();
		}
	}

	void SelfDestroy()
	{
		foreach(CObjectivePopUpItem objective in m_LstOfItems)
		{
			NGUITools.DestroyImmediate(objective.gameObject);
		}

		m_LstOfItems.Clear();
		m_LstOfObjective.Clear();

		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.OBJECTIVE_POPUP_PAGE);
	}

	void ObjectiveTweenCompleted()
	{
		if(m_CountShown < m_LstOfObjective.Count)
		{
			CreateObjective(Objectivehidden, ObjectiveTweenCompleted);
		}
		else
		{
			// This is also the callback for each lowered card, so after every card comes down the
			// next HideObjectives is scheduled 3 s later.
			Invoke("HideObjectives", 3.0f);
		}
	}

	void HideObjectives()
	{
		DebugUtils.Log("HideObjectives()... " + m_LstOfItems.Count, 3, DebugCategory.USER4);
		if(m_LstOfItems.Count > 0)
		{
			// The newest card is lowered first; it is removed from the list so the next call picks
			// the one before it.
			CObjectivePopUpItem objectiveitem = m_LstOfItems[m_LstOfItems.Count-1];

			objectiveitem.MoveDownObjective(ObjectiveTweenCompleted);

			m_LstOfItems.RemoveAt(m_LstOfItems.Count-1);

			foreach(CObjectivePopUpItem objective in m_LstOfItems)
			{
				objective.MoveDownObjective();
			}
		}
	}
}
