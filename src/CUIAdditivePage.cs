/*
 * Calls the virtual Initialize hook from Unity's Start so subclasses can put their setup in
 * Initialize.
 */
using UnityEngine;

public class CUIAdditivePage: CIGUIPage
{
	void Start()
	{
		Initialize();
	}
	
	public virtual void Initialize()
	{
		
	}
}
