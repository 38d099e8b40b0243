/*
 * Registers a "speed" console command that sets the bowler's ball speed from an integer argument
 * and turns on the debug speed cheat flag.
 */
using GUIConsole;
using UnityEngine;

namespace GUIConsole
{
	[AddComponentMenu("GUIConsole/BallSpeed")]
	public class BallSpeedCheat : MonoBehaviour
	{
		private void Awake()
		{
			ConsoleContext.Instance.Interpreters.Add(
				new ConsoleInterpreter()
				{
					Label = "speed",
					Help = "speed 60syntax - speed 60",
					Method = ChangeOver,
				});
		}
		
		
		private void ChangeOver(string[] param)
		{
			Debug.Log("No of balls ===>" + param[1]);
			int iNoOfBallSpeed;
			// Non-numeric input changes nothing and only logs a syntax error.
			if(int.TryParse(param[1], out iNoOfBallSpeed))
			{
				CDebugSettings.Instance.m_SpeedCheatOn = true;
				CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed = iNoOfBallSpeed;
				var bowlingPage = CGameFSM.Instance.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.BOWLING_CONTROL_PAGE) as CBowlingControlPage;
				if(bowlingPage != null)
				{
					// When the bowling control page is found, its auto-drag slider time is fixed
					// at 5 seconds; otherwise only the speed and flag change.
					bowlingPage.m_bowlingSliderAutoDragScript.m_totalTime = 5.0f;
				}
				Debug.Log("ball speed set to ===>" + iNoOfBallSpeed);
			}
			else
			{
				Debug.Log("Syntax error...!!!");
			}
		}
	}
}
