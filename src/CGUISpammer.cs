/*
 * Draws one labelled immediate-mode button at a set vertical position and logs a message on each
 * click.
 */
using UnityEngine;

public class CGUISpammer : MonoBehaviour {
	public string m_Label;
	public int m_YPos;
	void OnGUI(){		
	
		if(GUI.Button(new Rect(10,m_YPos,150,100),m_Label))
		{
			print ("You clicked the button!");
		}
	}
}
