/*
 * Registers an "over" console command that turns on the debug one-ball-over flag and stores its
 * integer argument as the debug ball count.
 */
using GUIConsole;
using UnityEngine;

namespace GUIConsole
{
	[AddComponentMenu("GUIConsole/OneBallOverCommand")]
	public class OneBallOverCommand : MonoBehaviour
	{
		private void Awake()
		{
			ConsoleContext.Instance.Interpreters.Add(
				new ConsoleInterpreter()
				{
					Label = "over",
					Help = "over - This is command used to change no of balls per inning. You can use any number for cheat.\nsyntax: over 1. This will enable cheat for one ball over.",
					Method = ChangeOver,
				});
		}
		
		
		private void ChangeOver(string[] param)
		{
			DebugUtils.Log("No of balls ===>" + param[1]);
			int iNoOfBall;
			if(int.TryParse(param[1], out iNoOfBall))
			{
				// For "over 1" the flag becomes true and m_iNumberOfBall becomes 1; this command
				// never clears the flag, and non-numeric input leaves both unchanged.
				CDebugSettings.Instance.m_bOneBallOver = true;
				CDebugSettings.Instance.m_iNumberOfBall = iNoOfBall;
				DebugUtils.Log("No of balls ===>" + iNoOfBall);
			}
			else
			{
				DebugUtils.Log ("Syntax error...!!!");
			}
		}
	}
}
