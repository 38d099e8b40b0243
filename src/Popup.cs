/*
 * Draws an immediate-mode dropdown. A press inside the button area opens a one-column list over
 * it, and the release that follows returns true and closes the list, leaving the chosen index in
 * listEntry.
 */
using UnityEngine;

public class Popup
{ 
    private static int popupListHash = "PopupList".GetHashCode();
 
    public static bool List (Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, GUIContent[] listContent, GUIStyle listStyle)
    {
        // The string style names convert to GUIStyle through the current skin.
        return List( position, ref showList, ref listEntry, buttonContent, listContent, "button",  "box", listStyle);
    }

    public static bool List(Rect position, ref bool showList, ref int listEntry, GUIContent buttonContent, GUIContent[] listContent, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle)
    {
        int controlID = GUIUtility.GetControlID (popupListHash, FocusType.Passive);
        bool done = false;
        switch (Event.current.GetTypeForControl (controlID))
        {
            case EventType.MouseDown:
                if (position.Contains (Event.current.mousePosition))
                {
                    GUIUtility.hotControl = controlID;
                    showList = true;
                }
                break;
            case EventType.MouseUp:
                if (showList)
                {
                    done = true;
                }
			break;
        }
        GUI.Label(position, buttonContent, buttonStyle);

        if (showList)
        {
            // The list height is one row's height times the item count; rows of 20 pixels for 5
            // items give a 100-pixel list.
            Rect listRect = new Rect(position.x, position.y, position.width, listStyle.CalcHeight(listContent[0], 1.0f) * listContent.Length);
            GUI.Box(listRect, "", boxStyle);
            listEntry = GUI.SelectionGrid(listRect, listEntry, listContent, 1, listStyle);
        }
        if (done)
        {
            // Closing after the grid is drawn lets this release event reach the grid before the
            // list is hidden.
            showList = false;
        }

        return done;

    }
}
