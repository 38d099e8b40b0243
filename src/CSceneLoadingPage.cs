/*
 * Loading screen page that sets its page id to SCENE_LOADING when initialized.
 */
using UnityEngine;

public class CSceneLoadingPage : CUIPage {
	
	#region STARTUP
	
	public CSceneLoadingPage ()	{}

	public override void Initialize ()
	{
		base.Initialize();
		m_PageId = EUIPageId.SCENE_LOADING;
	}

	#endregion 	// STARTUP

}
