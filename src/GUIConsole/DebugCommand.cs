/*
 * At Start, registers a "debug-" plus Key interpreter. Each call sends CurrentState to this
 * object's DebugGameobject receivers, then inverts it.
 */
using UnityEngine;

namespace GUIConsole
{
[AddComponentMenu("GUIConsole/DebugCommand")]
public class DebugCommand : MonoBehaviour {

	#region properties
	[SerializeField]
	bool CurrentState;
	

	
	[SerializeField]
	string Key = string.Empty;
	
	
	#endregion

	// Use this for initialization
	void Start () {
		GUIConsole.ConsoleContext.Instance.Interpreters.Add(new GUIConsole.ConsoleInterpreter
			{
				Label = "debug-"+Key,
				Help = "debug-"+Key+": enable debug for Key:"+Key,
				Method = this.DoDebug,
			});
	}


	
	void DoDebug(string[] param){
		// Parameters are ignored, and DontRequireReceiver avoids an error when nothing handles
		// DebugGameobject.
		gameObject.SendMessage("DebugGameobject",CurrentState,SendMessageOptions.DontRequireReceiver);
		CurrentState=!CurrentState;
	}
}

}
