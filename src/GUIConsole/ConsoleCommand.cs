namespace GUIConsole
{
    using System;
    
    /// <summary>
    /// Represents a sample command to be triggered from on-screen console.
    /// </summary>
    public class ConsoleCommand
    {
        /// <summary>
        /// The Command Label.
        /// </summary>
        public string Label;
        
        /// <summary>
        /// The method to invoke when triggered.
        /// </summary>
        public Action Method;
    }
}
