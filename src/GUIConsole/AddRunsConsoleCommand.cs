/*
 * Registers an "addruns" console command that records an integer as the runs scored on the current
 * ball, as a normal delivery with the batsman not out.
 */
using GUIConsole;
using UnityEngine;

namespace GUIConsole
{
	[AddComponentMenu("GUIConsole/AddRunsConsoleCommand")]
	public class AddRunsConsoleCommand : MonoBehaviour
	{
		private void Awake()
		{
			ConsoleContext.Instance.Interpreters.Add(
				new ConsoleInterpreter()
				{
					Label = "addruns",
					Help = "addruns - \nsyntax: addruns <number>",
					Method = Change,
				});
		}


		private void Change(string[] param)
		{
			DebugUtils.Log("addruns ===>" + param[1]);
			int iNoOfRuns;
			if(int.TryParse(param[1], out iNoOfRuns))
			{
				CGameSettings.ScoreScored = iNoOfRuns;
				CGameSettings.WicketType = CGameSettings.EWicketType.NOT_OUT;
				CGameSettings.m_EBallType = CGameSettings.EBallType.NORMAL_BALL;
				// For "addruns 4" the score is set to 4 before SetCurrentBallData runs;
				// non-numeric input only logs a syntax error.
				CGameFSM.Instance.MatchScoreManager.SetCurrentBallData();
			}
			else
			{
				DebugUtils.Log("addruns::Syntax error...!!!");
			}
		}
	}
}
