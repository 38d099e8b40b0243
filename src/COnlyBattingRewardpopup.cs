/*
 * A reward popup. Its OK handler removes the popup and tells the game FSM to move past the result.
 * A coroutine counts a label down to zero and then runs the same handler.
 */
using UnityEngine;
using System.Collections;

public class COnlyBattingRewardpopup : CUIPage {

	public static int SilverRewarded;

	protected override void OnStart(){		
		base.OnStart();
	}
	protected override void OnStop()
	{
		base.OnStop();
	}
	public void OkButtonclicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.ONLY_BATTING_REWARD_POPUP);
		GameFSM.ResultClickSkipCallback();
	}
	
	IEnumerator StartNumberAnimation(UILabel a_Label, int a_Value){
		yield return new WaitForSeconds(1.5f);
		float totalTime = 0.6f;
		float counter = 0.0f;
		while (counter < totalTime) {
			int no = a_Value;
			// The displayed value is interpolated from a_Value down to 0 over 0.6 seconds. For
			// example, a value of 100 shows 50 once counter reaches 0.3. The counter advances by
			// the fixed timestep on each frame rather than by the real frame time.
			no = (int)Mathf.Lerp(a_Value , 0 , counter / totalTime);
			a_Label.text = no.ToString();
			counter += Time.fixedDeltaTime;
			yield return null;
		}
		a_Label.text = 0.ToString();
		OkButtonclicked();
	}
}
