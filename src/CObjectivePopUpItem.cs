/*
 * Is one objective notification card that sets its labels and slides up or down by its widget's
 * height using its TweenPosition. heightStrength counts net steps up. When TweenCompleted runs
 * with that count back at zero, the hidden callback fires first and then the per-move callback.
 * Something outside must call TweenCompleted when the tween ends.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class CObjectivePopUpItem : CObjectBehaviour
{
	public UIWidget m_widget;
	
	public UILabel m_Heading;
	public UILabel m_Description;

	public TweenPosition	m_PositionTweener;

	System.Action OnTweenCompleted;
	System.Action OnObjectiveAgainHidden;

	int heightStrength;

	public Vector3 pos;

	public void SetLabels(string aHeading, string aDescription, System.Action aObjectiveHidden = null)
	{
		m_Heading.text = aHeading;
		m_Description.text = aDescription;

        string checkString = "Gold";
        string replacestring = "Silver";

        // The case-sensitive pattern replaces every "Gold" in the description with "Silver".
        Regex rgx = new Regex(checkString);

        string results = rgx.Replace(m_Description.text, replacestring);

		m_Description.text = results;

		OnObjectiveAgainHidden = aObjectiveHidden;

		// The step count is reset, since the card starts at its resting position.
		heightStrength = 0;
	}

	public void MoveUpObjective(System.Action aTweenCompleted = null)
	{
		CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_notification_03);
		Vector3 l_Pos = m_widget.transform.localPosition;
		m_PositionTweener.from = l_Pos;
		// With y at 0 and a widget height of 100, the tween runs from 0 to 100.
		l_Pos.y += m_widget.height;
		m_PositionTweener.to = l_Pos;
		m_PositionTweener.ResetToBeginning();
		m_PositionTweener.PlayForward();

		heightStrength += 1;

		OnTweenCompleted = aTweenCompleted;
	}

	public void MoveDownObjective(System.Action aTweenCompleted = null)
	{
		Vector3 l_Pos = m_widget.transform.localPosition;
		m_PositionTweener.from = l_Pos;
		l_Pos.y -= m_widget.height;
		m_PositionTweener.to = l_Pos;
		m_PositionTweener.ResetToBeginning();
		m_PositionTweener.PlayForward();

		heightStrength -= 1;

		OnTweenCompleted = aTweenCompleted;
	}

	public void TweenCompleted()
	{
		// The tweener is disabled first, then the callbacks run: hidden before move-complete.
		m_PositionTweener.enabled = false;
		
		if(heightStrength == 0)
		{
			if(OnObjectiveAgainHidden != null)
			{
				OnObjectiveAgainHidden();
			}
		}

		if(OnTweenCompleted != null)
		{
			OnTweenCompleted();
		}
	}
}
