/*
 * Umpire character component. Awake finds the scene's avatar controller by tag and installs a
 * private copy of the umpire animator controller loaded from Resources. PlayAnimation maps an
 * umpire animation enum value to a trigger hash from CGameFSM's hash table and fires it, clearing
 * the trigger it set last time. Animator animation events call the AnimEvent methods, and each one
 * reports a CUmpireState event to the CUmpireModuleHandler singleton, which passes it to whatever
 * completion callback is registered there.
 */
using UnityEngine;
using LORROTEC;


public class CUmpire : CIGPlayer
{
    //--------------------------------------------
    // Private Variables
    //--------------------------------------------

    private int m_currentHash = -1;

    /// <summary>
    /// Per-umpire clone of the controller asset, so each umpire gets its own controller object.
    /// </summary>
    private RuntimeAnimatorController m_RunTimeAnimController;
    private CUmpireModuleHandler m_umpireModuleHandler;

    //--------------------------------------------
    // Monobehaviour callbacks
    //--------------------------------------------
    private void Awake()
    {
        if (Animator == null)
            Animator = GetComponent<Animator>();

        // -1 means that no trigger has been set yet, so the first PlayAnimation call has nothing
        // to reset.
        m_currentHash = -1;

        CreateControllerAndAvatar();
        // Cached here because the animation event callbacks below go through it.
        m_umpireModuleHandler = CUmpireModuleHandler.Instance;
    }

    private void CreateControllerAndAvatar()
    {
        // Fails with a null reference if no GameObject carries the "AvatarController" tag or that
        // object lacks a CAvatarController.
        AvatarController = GameObject.FindGameObjectWithTag("AvatarController").GetComponent<CAvatarController>();

        // Instantiate returns a clone of the loaded asset. If the resource path is missing,
        // Resources.Load returns null and this line throws.
        m_RunTimeAnimController = (RuntimeAnimatorController)Instantiate(Resources.Load("AnimationController/UmpireAnimationController"));

        SetRuntimeAnimator(m_RunTimeAnimController);
    }

    /// <summary>
    /// Plays the animation.
    /// </summary>
    /// <param name="a_anim">The anim.</param>
    public void PlayAnimation(CAnimationEnums.UmpireAnimation a_anim)
    {
        // Clears the trigger from the previous call so that a trigger the Animator has not yet
        // consumed cannot fire after the new one.
        if (m_currentHash != -1)
            ResetTriggerInAnimator(m_currentHash);

        SetAnimatorSpeed(1f);

        // Each enum value selects its matching hash; for example UM_tumpire_alert picks
        // AnimationHashIDs.UM_Umpire_alert.
        switch (a_anim)
        {
            case CAnimationEnums.UmpireAnimation.UM_tumpire_alert:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_Umpire_alert;
                break;
            case CAnimationEnums.UmpireAnimation.UM_tumpire_no_ball:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_tumpire_no_ball;
                break;
            case CAnimationEnums.UmpireAnimation.UM_tumpire_wide_ball:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_tumpire_wide_ball;
                break;
            case CAnimationEnums.UmpireAnimation.UM_tumpire_out:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_tumpire_out;
                break;
            case CAnimationEnums.UmpireAnimation.UM_tumpire_not_out:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_tumpire_not_out;
                break;
            case CAnimationEnums.UmpireAnimation.UM_tumpire_four:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_tumpire_four;
                break;
            case CAnimationEnums.UmpireAnimation.UM_tumpire_six:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_tumpire_six;
                break;
            case CAnimationEnums.UmpireAnimation.UM_tumpire_dead_ball:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_tumpire_dead_ball;
                break;
            case CAnimationEnums.UmpireAnimation.UM_tumpire_free_hit:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_tumpire_free_hit;
                break;
            case CAnimationEnums.UmpireAnimation.UM_tumpire_bye:
                m_currentHash = CGameFSM.Instance.AnimationHashIDs.UM_tumpire_bye;
                break;
             // An unmapped value leaves m_currentHash unchanged, so the trigger that was just
             // reset is set again, or -1 is passed if nothing has played yet.
             default:
                break;
        }
        SetAnimatorTrigger(m_currentHash);
    }

    #region Animation Callbacks
    /// <summary>
    /// Invoked by name from Animator animation events; each one forwards a fixed state event to the
    /// handler.
    /// </summary>
    private void AnimEventDeadBallAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.DeadBall);
    }

    private void AnimEventNoBallAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.NoBall);
    }

    /// <summary>
    /// The leg-bye animation reports the Bye event.
    /// </summary>
    private void AnimEventLegByeAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.Bye);
    }

    private void AnimEventWideBallAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.WideBall);
    }

    /// <summary>
    /// The no-ball-with-free-hit animation and the free-hit animation both report FreeHit.
    /// </summary>
    private void AnimEventNoBallWithFreeHitAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.FreeHit);
    }
    private void AnimEventFreeHitAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.FreeHit);
    }

    private void AnimEventNotOutAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.NotOut);
    }

    private void AnimEventOutAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.Out);
    }

    private void AnimEventFourAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.Four);
    }

    private void AnimEventSixAnimationCompleted()
    {
        m_umpireModuleHandler.AnimationCompleted(CUmpireState.StateEvents.Six);
    }
    #endregion
}
