namespace GUIConsole
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The console's shared state: the commands and interpreters that command components register
    /// when they wake, and the items the console shows.
    /// </summary>
    public class ConsoleContext
    {
        private static ConsoleContext s_Instance;

        public static ConsoleContext Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new ConsoleContext();
                }
                return s_Instance;
            }
        }

        public List<ConsoleCommand> Commands = new List<ConsoleCommand>();
        public List<ConsoleInterpreter> Interpreters = new List<ConsoleInterpreter>();
        public List<ConsoleItem> Items = new List<ConsoleItem>();

        public Color TextColor = Color.white;
        public Color InputColor = Color.cyan;
        public Color OutputColor = Color.white;
        public Color SuccessColor = Color.green;
        public Color WarningColor = Color.yellow;
        public Color ErrorColor = Color.red;

        public void LogOutput(string a_strText)
        {
            Items.Add(new ConsoleItem(MessageType.Output, a_strText));
        }
    }

    /// <summary>
    /// The kind of a console item, which sets its prefix and colour.
    /// </summary>
    public enum MessageType
    {
        Output,
        Input,
        Success,
        Warning,
        Error,
    }

    /// <summary>
    /// Where the console's on/off choice is kept in PlayerPrefs.
    /// </summary>
    public static class ConsolePrefStore
    {
        public static string Key = "GUIConsoleEnabled";
    }
}
