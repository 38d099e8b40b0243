/*
 * Draws two debug buttons with IMGUI: one fetches player data for item 1005 and discards the
 * result, the other buys item 1005 with argument 12.
 */
using UnityEngine;

public class newmodule : MonoBehaviour
{
    void Start()
    {

    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "check"))
        {
            // The returned player data is not used; only the log line shows that the button was
            // pressed.
            CPlayerData newPlayerDataFromID = Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(1005, 2);
            Debug.Log("Load");
        }
        if (GUI.Button(new Rect(105, 0, 100, 100), "buy"))
        {
            Singleton<CUserInventory>.Instance.BuyItem(1005, 12);
            Debug.Log("Buy");
        }
    }
}
