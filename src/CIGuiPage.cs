/*
 * Base page whose OnStart runs the base start logic and then the virtual Initialise hook. IsValid
 * (always true) and Display are overridable defaults, and the update overrides only forward to the
 * base.
 */
using UnityEngine;

public class CIGUIPage : CObjectBehaviour
{		
	public virtual bool IsValid()
	{
		return true;
	}
	
	protected override void OnStart ()
	{
		base.OnStart ();
		Initialise();
	}
	
	public virtual void Initialise()
	{
	}
	
	protected override void OnStop ()
	{
		base.OnStop ();
	}
	
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
	}
	
	protected override void OnLateGameUpdate (float a_fDeltaTime)
	{
		base.OnLateGameUpdate (a_fDeltaTime);
	}
	
	protected override void OnFixGameUpdate (float a_fDeltaTime)
	{
		base.OnFixGameUpdate (a_fDeltaTime);
	}
	
	public virtual void Display()
	{
	}
}
