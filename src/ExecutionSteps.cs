/*
 * Small steps that each perform one action through ExecuteStep: showing an in-game event popup,
 * playing an umpire animation with the umpire camera, or starting a delay. The two flags on the
 * base class are not read in these classes.
 */
using UnityEngine;

abstract class BaseExecutionStep
{
	public bool m_startNextStepToo = false ;
	public bool m_delayEndByOneFrame = false ;

	public virtual void ExecuteStep()
	{
	}
}

class EventPopupStep : BaseExecutionStep
{
	public CIngameEventPopups.eInGamePopUp a_PopupToShow ;
	public CIngameEventPopups.IngamePopupDelegate popUpCompletedCallBack = null ;

    public override void ExecuteStep()
    {
		base.ExecuteStep() ;

		CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.INGAME_EVENT_POPUPS,  null ) ;
		// The page is looked up right after AddPage and used without a null check, so AddPage must
		// have made it available by then.
		CIngameEventPopups lPage = CGameFSM.Instance.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_EVENT_POPUPS) as CIngameEventPopups ;

		lPage.ShowPopUp ( a_PopupToShow , 0.0f, popUpCompletedCallBack ) ;
    }
}

class UmpireAnimationStep : BaseExecutionStep
{
	public CUmpireState.StateEvents a_StateEvents ;
    public CUmpireModuleHandler.UmpireAnimationForStateCompleted aCallBack = null;
	
    public override void ExecuteStep()
    {
		base.ExecuteStep();

		CObjectBehaviourSingleton< CUmpireModuleHandler >.Instance.ChangeState(a_StateEvents, aCallBack );
		// The umpire camera is set after the state change is requested.
		CObjectBehaviourSingleton< CCameraModuleHandler >.Instance.SetCameraForUmpire() ;
    }
}

class DelayStep : BaseExecutionStep
{
	public float m_Delay = 0.0f ;
	public CoroutineStarter FunctionStarter = null ;

    public override void ExecuteStep()
    {
        base.ExecuteStep();
		// FunctionStarter must be assigned before this runs; it is handed the delay to start.
		FunctionStarter(m_Delay) ;
    }
	public delegate void CoroutineStarter (float aDelay) ;
}
