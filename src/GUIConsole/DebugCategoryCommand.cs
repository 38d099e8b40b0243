/*
 * Registers a "debug" console command whose help text lists the category numbers.
 */
using GUIConsole;
using UnityEngine;

namespace GUIConsole
{
	[AddComponentMenu("GUIConsole/DebugCategoryCommand")]
	public class DebugCategoryCommand : MonoBehaviour
	{
		private void Awake()
		{
			ConsoleContext.Instance.Interpreters.Add(
				new ConsoleInterpreter()
				{
					Label = "debug",
					Help = "set debug category - \nALL = 0,\nUSER1 = 1\nUSER2= 2\nUSER3= 3\nUSER4=4\nCRITICAL= 5\nUSER5=6\nUSER6=7\nUSER7=8\nEVENTS=9\nsyntax: debug <number>",
					Method = Change,
				});
		}


		private void Change(string[] param)
		{
			// The handler only logs its argument; it neither parses it nor sets any category.
			DebugUtils.Log("debug ===>" + param[1]);
		}
	}
}
