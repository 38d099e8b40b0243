/*
 * Registers console debug entries at Awake: a player-list printer and an events data dump as
 * commands, plus gold and silver interpreters that change inventory currency. Both interpreters
 * share Callback, which dispatches on the first token and parses the amount from the second.
 */
namespace GUIConsole
{
    using UnityEngine;
    
    [AddComponentMenu("GUIConsole/PrintPlayerList")]
    public class PlayerListCommand : MonoBehaviour
    {

        /// <summary>
        /// Unity Awake.
        /// </summary>
        private void Awake()
        {
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand
                {
                    Label = "PrintPlayerList",
                    Method = () => { this.DoPrint(); },
                });
            
            ConsoleContext.Instance.Commands.Add(new ConsoleCommand
                {
                    Label = "WDS SAVE",
                    Method = () => { this.DoWDS(); },
                });

            ConsoleContext.Instance.Interpreters.Add(new ConsoleInterpreter
                {
                    Label = "gold",
                    Help = "gold - adds/removes gold in inventory\nsyntax: gold +/-<number>",
                    Method = this.Callback,
                });
            
            ConsoleContext.Instance.Interpreters.Add(new ConsoleInterpreter
                {
                    Label = "silver",
                    Help = "silver - adds/removes silver in inventory\nsyntax: silver +/-<number>",
                    Method = this.Callback,
                });
        }

        /// <summary>
        /// Do print to screen.
        /// </summary>
        private void DoPrint()
        {
            ConsoleContext.Instance.LogOutput("============================PLAYER LIST===============================");
            
            CUIPage page = CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.SCORE_CARD_PAGE);
            if(page != null)
            {

            }
        }

        private void DoWDS()
        {
            // Delegates to the events manager's LogData and writes nothing to the console itself.
            CEventsManager.Instance.LogData();
        }


        void Callback(string[] param){
            // Acts only on exactly two tokens, with the label in param[0] and the amount in
            // param[1]; any other count does nothing.
            if(param.Length==2){
                // The comparison is case-sensitive, so a label that differs in case from "gold" or
                // "silver" changes nothing.
                if (param[0].Equals("gold"))
                {
                    AddGold(param[1].ToInt(1));
                }
                else if (param[0].Equals("silver"))
                {
                    AddSilver(param[1].ToInt(1));
                }
            }
        }
        
        
        // gold
        void AddGold(int a_amt){
            Debug.Log("Adding gold:"+a_amt);
            // The parsed amount goes straight to AddGold, so a negative value is passed on
            // unchanged, and the next log shows the resulting Gold total.
            CUserInventory.Instance.UserProfile.AddGold(a_amt);
            Debug.Log("gold:"+CUserInventory.Instance.UserProfile.Gold);
        }
        
        // silver
        void AddSilver(int a_amt){
            Debug.Log("Adding silver:"+a_amt);
            // Silver is kept as the profile's Dust value, so it is added with AddDust and logged
            // from Dust.
            CUserInventory.Instance.UserProfile.AddDust(a_amt);
            Debug.Log("silver:"+CUserInventory.Instance.UserProfile.Dust);
        }
    }
}
