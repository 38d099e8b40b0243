/*
 * Registers a "buff" console command. A numeric argument is stored as the debug buff value and
 * logged with one of several randomly picked messages, while the argument "man" toggles buff in
 * all game modes.
 */
using System;
using GUIConsole;
using UnityEngine;

namespace GUIConsole
{
	[AddComponentMenu("GUIConsole/CoachBuffCommand")]
	public class CoachBuffConsoleCommand : MonoBehaviour
	{
		private void Awake()
		{
			ConsoleContext.Instance.Interpreters.Add(
				new ConsoleInterpreter()
				{
					Label = "buff",
					Help = "buff - This will enable modifying the buff given to the players. 'buff man' will enable buff in all modes\nsyntax: Type 'buff 1' to add a buff of 1. Type 'buffman' to enable buff in all modes",
					Method = ModifyBuff,
				});
		}


		private void ModifyBuff(string[] param)
		{
			DebugUtils.Log(param[0] + param[1]);
			int iBuffCount;
			// int.TryParse fails on "man", so that argument never changes m_buffValue.
			if(int.TryParse(param[1], out iBuffCount))
			{
				CDebugSettings.Instance.m_buffValue = iBuffCount;
				// Random.Range with int bounds excludes the maximum, so randi is 0, 1 or 2.
				int randi = UnityEngine.Random.Range(0, 3);
				if(randi == 0)
				{
					DebugUtils.Log ("Hey, it's Buff man! A guy in a costume that creates awareness of Buff.\n Buff added is ===>" + iBuffCount);
				}
				else if(randi == 1)
				{
					DebugUtils.Log ("Are you ready to get BUFFED? \n Buff added is ===>" + iBuffCount);
				}
				else if(randi == 2)
				{
					DebugUtils.Log ("This brown spot needs a little H2-oh, yeah! \n Buff added is ===>" + iBuffCount);
				}
				else
				{
					DebugUtils.Log ("New feelings... brewing in Buff Man! What would... Jesus do? \n Buff added is ===>" + iBuffCount);
				}
			}
			if(param[1] == "man")
			{
				// Each "buff man" flips the flag, so entering it twice restores the earlier state.
				CDebugSettings.Instance.m_enableBuffInAllModes = !CDebugSettings.Instance.m_enableBuffInAllModes;
				if(CDebugSettings.Instance.m_enableBuffInAllModes)
				{
					DebugUtils.Log ("Buff on \n Buffman is thrusting in the direction of the problem! Oh, yeah!");
				}
				else
				{
					DebugUtils.Log ("Buff off \n Buff Man! Can't breathe! Oh, no!");
				}
			}
			else
			{
				DebugUtils.Log("Error adding Buff!!!");
			}
		}
	}
}
