/*
 * Registers a help interpreter that prints the Help text of every registered interpreter, or of
 * the one whose label matches the argument.
 */
using UnityEngine;
using System;
using GUIConsole;


[AddComponentMenu("GUIConsole/HelpCommand")]
public class HelpCommand : MonoBehaviour {


	#region MonoBehaviour implementation
	
	void  Awake()
	{
		ConsoleContext.Instance.Interpreters.Add(new ConsoleInterpreter
			{
				Label = "help",
				Help = "help - List out the help related to all commands or a specific one\n" +
				"syntax:help or help <command name>",
				Method = this.Callback,
				
				
			});   
	}

	#endregion
	
	
	void Callback(string[] param){
		if(param.Length==1){
			ShowAll();
		}else{
			// Any token count other than one takes param[1] as the command name, and tokens after
			// it are ignored.
			ShowCommandHelp(param[1]);
		}
	}


	void ShowAll(){
		foreach (ConsoleInterpreter consoleInterpreter in ConsoleContext.Instance.Interpreters) {
			ShowHelp(consoleInterpreter.Help);
		}
	}
	
	void ShowCommandHelp(string a_cd){
		foreach (ConsoleInterpreter consoleInterpreter in ConsoleContext.Instance.Interpreters) {
			// The match ignores case and stops at the first hit, so an unknown name prints
			// nothing.
			if(consoleInterpreter.Label.Equals(a_cd,StringComparison.OrdinalIgnoreCase)){
				ShowHelp(consoleInterpreter.Help);
				break;
			}
		}
	}
	void ShowHelp(string helpText){
		ConsoleContext.Instance.LogOutput(helpText);
	}

}
