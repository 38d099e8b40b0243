/*
 * Runs the pause between a finished delivery and the reset for the next one. On entering the state
 * it classifies the delivery from the static CGameSettings flags into an eBeforeBallState, builds
 * an array of BaseExecutionStep objects (delays, umpire signals, event popups) for that outcome,
 * and plays them in a coroutine. Steps report completion through UmpireAnimationCompleted,
 * EventPopupCompleted or the DelayHandler coroutine, and all three decrement the shared
 * m_StepsRemaingToDo counter that StartExecution polls to decide when to move on. When the
 * sequence ends, or SkipButtonCalled cuts it short, InvokeResetBall plays the umpire alert
 * animation and resets the ball, guarded so this happens once per visit. Scoring side effects such
 * as experience points, commentary and fielder celebrations fire while the sequence is built,
 * before any step runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Initialize registers the instance with CGameFSM.ModuleHandler, OnEnter runs once per visit and
/// starts the step coroutine, and OnExit or a skip stops the coroutines. Per-visit state lives in
/// fields: the step array, the outstanding-step counter, the coroutine handles and the reset guard.
/// OnEnter overwrites these fields without stopping a sequence that is still running, and OnExit
/// and OnSkipPressed are the places that stop one.
/// </summary>
public class CBeforeResetForNextBall : CInGameState
{
    /// <summary>
    /// Classifies the delivery that just finished. DecideTheBallType picks one value from the
    /// CGameSettings flags, and SetSequenceToExecute switches on it to build the step list and fire
    /// the scoring side effects. A value with no case in that switch builds no new steps.
    /// </summary>
    public enum eBeforeBallState
    {
        /// <summary>
        /// OnExit stores None between visits. SetSequenceToExecute has no case for it, so it falls
        /// into the default branch and leaves the step array as it was.
        /// </summary>
        None,

        Normal,
        WideBall,
        WideBallWithFreeHit,
        WideBallWithFreeHitBye,
        WideBallWithFourHitFreeHit,
        WideBallWithRunOut,
        WideBallWithFour,
        NoBall,
        DeadBall,
        DeadBallWithFreeHit,
        OneRun,
        TwoRun,
        ThreeRun,
        FourHit,
        SixHit,
        NoBallWithFourFreeHit,
        NoBallWithFourFreeHitBye,
        NoBallWithSixWithFreeHit,
        NoBallWithRunOutFreeHit,
        NoBallWithCaught,
        WicketLBW,
        WicketCaught,
        WicketBowled,
        WicketNotOut,
        WicketStumping,
        WicketRunOut,
        /// <summary>
        /// The Nets values are produced only when the game mode is Nets. DecideTheBallType returns
        /// right after choosing one, so no wicket, boundary or free-hit check applies in that mode.
        /// </summary>
        NetsNormal,
        NetsDead,
        NetsNoBall,
        NetsWideBall,
        /// <summary>
        /// The ByeRun values are chosen when CGameSettings.ScoreScored is above zero and no
        /// higher-priority outcome matched. For normal balls and no-balls, DecideTheBallType also
        /// requires m_bBallHit to be false.
        /// </summary>
        NormalBallByeRun,
        WideBallByeRun,
        NoBallByeRun,
        WideBallWithStumping,
        /// <summary>
        /// The Hatrick variants replace their plain counterparts when CGameSettings.m_GotHatRick is
        /// true. Their sequences add a Hattrick popup and Wicket_Hatrick experience points.
        /// </summary>
        WideBallWithStumpingHatrick,
        WicketLBWHatrick,
        WicketCaughtHatrick,
        WicketBowledHatrick,
        WicketStumpingHatrick,
    };

    /// <summary>
    /// Starts as Normal before the first visit. OnExit sets it to None, and OnEnter recomputes it
    /// through DecideTheBallType before the sequence is built.
    /// </summary>
    private eBeforeBallState m_BallState = eBeforeBallState.Normal;

    /// <summary>
    /// Number of seconds ResetReExecution waits before clearing ControlingReExecution.
    /// </summary>
    private float TimeToWaitBeforeAllowingReset = 1f;

    /// <summary>
    /// Plain accessor with no validation. DecideTheBallType and OnExit write it and
    /// SetSequenceToExecute reads it, so a value set from outside before OnEnter is replaced
    /// whenever DecideTheBallType matches the ball type.
    /// </summary>
    public eBeforeBallState BallState
    {
        get
        {
            return m_BallState;
        }


        set
        {
            m_BallState = value;
        }
    }




    /// <summary>
    /// SetSequenceToExecute rebuilds this on each OnEnter, and StartExecution walks it in index
    /// order; OnExit drops it to null. Entries play in the order they appear in the initializers
    /// below, so reordering an initializer reorders what the player sees.
    /// </summary>
    BaseExecutionStep[] m_arrayOfStepsToExecute;

    /// <summary>
    /// Number of completion callbacks still expected for the current run. StartExecution sets it to
    /// the array length, and UmpireAnimationCompleted, EventPopupCompleted and DelayHandler each
    /// subtract one. It counts completions, not which step completed.
    /// </summary>
    private int m_StepsRemaingToDo;

    /// <summary>
    /// Reads the static CGameSettings flags left by the delivery and stores one eBeforeBallState in
    /// BallState. Within each ball type the checks are ordered by priority, so the first matching
    /// branch wins. Ball types not listed in a switch leave BallState unchanged. For normal
    /// deliveries it also calls TestOverComplete on the match score manager.
    /// </summary>
    private void DecideTheBallType()
    {
        // Logs the inputs the classification depends on (ball type, major shot, wicket type, runs)
        // before any branch is taken.
        DebugUtils.Log("CGameSettings.m_EBallType = " + CGameSettings.m_EBallType + " : CGameSettings.m_EMajorShot = " + CGameSettings.m_EMajorShot + " : CGameSettings.WicketType = " + CGameSettings.WicketType + " : CGameSettings.ScoreScored = " + CGameSettings.ScoreScored, 9, DebugCategory.ALL);
        // Nets practice uses a separate mapping that looks only at the ball type.
        if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.Nets)
        {
            switch (CGameSettings.m_EBallType)
            {
                case CGameSettings.EBallType.NORMAL_BALL:
                    BallState = eBeforeBallState.NetsNormal;
                    break;
                case CGameSettings.EBallType.DEAD_BALL:
                    BallState = eBeforeBallState.NetsDead;
                    break;
                case CGameSettings.EBallType.NO_BALL:
                    BallState = eBeforeBallState.NetsNoBall;
                    break;
                case CGameSettings.EBallType.WIDE_BALL:
                    BallState = eBeforeBallState.NetsWideBall;
                    break;
            }


            // Returning here keeps nets deliveries out of the match classification below,
            // including the TestOverComplete call made for normal balls.
            return;
        }

        switch (CGameSettings.m_EBallType)
        {
            case CGameSettings.EBallType.DEAD_BALL:
                // A dead ball ignores shots, runs and wickets; only the free-hit flag decides
                // between the two dead-ball states.
                if (CGameSettings.m_bIsFreeHit)
                {
                    BallState = eBeforeBallState.DeadBallWithFreeHit;
                }
                else
                {
                    BallState = eBeforeBallState.DeadBall;
                }
                break;
            case CGameSettings.EBallType.WIDE_BALL:
                // On a free hit, a wide is classified by this branch alone, so run-out and
                // stumping flags are not consulted. Example: free hit, wide, WicketType RUNOUT, no
                // four and ScoreScored 0 gives WideBallWithFreeHit.
                if (CGameSettings.m_bIsFreeHit)
                {
                    switch (CGameSettings.m_EMajorShot)
                    {
                        case CGameSettings.EMajorShot.FourHit:
                            BallState = eBeforeBallState.WideBallWithFourHitFreeHit;
                            break;
                        default:
                            // Any positive run count on a free-hit wide without a four selects the
                            // bye variant. For example, ScoreScored 2 gives WideBallWithFreeHitBye
                            // and ScoreScored 0 gives WideBallWithFreeHit.
                            if (CGameSettings.ScoreScored > 0)
                            {
                                BallState = eBeforeBallState.WideBallWithFreeHitBye;
                            }
                            else
                            {
                                BallState = eBeforeBallState.WideBallWithFreeHit;
                            }
                            break;

                    }
                }
                else if (CGameSettings.WicketType == CGameSettings.EWicketType.RUNOUT)
                {
                    BallState = eBeforeBallState.WideBallWithRunOut;
                }
                else if (CGameSettings.m_EMajorShot == CGameSettings.EMajorShot.FourHit)
                {
                    BallState = eBeforeBallState.WideBallWithFour;
                }
                else if (CGameSettings.ScoreScored > 0)
                {
                    BallState = eBeforeBallState.WideBallByeRun;
                }
                else if (CGameSettings.WicketType == CGameSettings.EWicketType.STUMPING)
                {
                    if (CGameSettings.m_GotHatRick == true)
                    {
                        BallState = eBeforeBallState.WideBallWithStumpingHatrick;

                    }
                    else
                    {
                        BallState = eBeforeBallState.WideBallWithStumping;
                    }
                }
                else
                {
                    BallState = eBeforeBallState.WideBall;
                }
                break;
            case CGameSettings.EBallType.NORMAL_BALL:
                // TestOverComplete is called for normal deliveries only, before the outcome is
                // classified. Wides, no-balls, dead balls and nets balls do not reach it here.
                GameFSM.MatchScoreManager.TestOverComplete();
                // A six or four takes priority over any wicket flag, so a boundary with WicketType
                // CATCH still becomes SixHit or FourHit.
                switch (CGameSettings.m_EMajorShot)
                {
                    case CGameSettings.EMajorShot.SixHit:
                        BallState = eBeforeBallState.SixHit;
                        break;
                    case CGameSettings.EMajorShot.FourHit:
                        BallState = eBeforeBallState.FourHit;
                        break;
                    default:
                        // Set when the free-hit rules below have already chosen the state, so that
                        // the regular wicket switch is skipped.
                        bool aFreeHitDecided = false;
                        if (CGameSettings.m_bIsFreeHit)
                        {
                            // The free-hit check reads TempWicketType, while the regular check
                            // below reads WicketType. If TempWicketType matches none of these
                            // cases, aFreeHitDecided stays false and WicketType decides.
                            switch (CGameSettings.TempWicketType)
                            {
                                case CGameSettings.EWicketType.CATCH:
                                case CGameSettings.EWicketType.BOWLED:
                                case CGameSettings.EWicketType.STUMPING:
                                case CGameSettings.EWicketType.LBW:
                                // On a free hit these dismissals become WicketNotOut, while a run
                                // out is kept as WicketRunOut.
                                case CGameSettings.EWicketType.UMPIRE_NOT_OUT:
                                    BallState = eBeforeBallState.WicketNotOut;
                                    aFreeHitDecided = true;
                                    break;
                                case CGameSettings.EWicketType.RUNOUT:
                                    BallState = eBeforeBallState.WicketRunOut;
                                    aFreeHitDecided = true;
                                    break;
                            }

                        }
                        if (!aFreeHitDecided)
                        {
                            // Without a free-hit decision, the dismissal kind in WicketType
                            // chooses the wicket state, taking the hatrick variant when
                            // m_GotHatRick is true.
                            switch (CGameSettings.WicketType)
                            {
                                case CGameSettings.EWicketType.CATCH:
                                    if (CGameSettings.m_GotHatRick == true)
                                    {
                                        BallState = eBeforeBallState.WicketCaughtHatrick;

                                    }
                                    else
                                    {

                                        BallState = eBeforeBallState.WicketCaught;
                                    }
                                    break;
                                case CGameSettings.EWicketType.BOWLED:
                                    if (CGameSettings.m_GotHatRick == true)
                                    {
                                        BallState = eBeforeBallState.WicketBowledHatrick;

                                    }
                                    else
                                    {

                                        BallState = eBeforeBallState.WicketBowled;
                                    }
                                    break;
                                case CGameSettings.EWicketType.LBW:
                                    if (CGameSettings.m_GotHatRick == true)
                                    {
                                        BallState = eBeforeBallState.WicketLBWHatrick;

                                    }
                                    else
                                    {

                                        BallState = eBeforeBallState.WicketLBW;
                                    }
                                    break;
                                case CGameSettings.EWicketType.UMPIRE_NOT_OUT:
                                    BallState = eBeforeBallState.WicketNotOut;
                                    break;
                                case CGameSettings.EWicketType.RUNOUT:
                                    BallState = eBeforeBallState.WicketRunOut;
                                    break;
                                case CGameSettings.EWicketType.STUMPING:
                                    if (CGameSettings.m_GotHatRick == true)
                                    {
                                        BallState = eBeforeBallState.WicketStumpingHatrick;

                                    }
                                    else
                                    {
                                        BallState = eBeforeBallState.WicketStumping;
                                    }
                                    break;
                                default:
                                    // With no dismissal, runs count as byes only when m_bBallHit
                                    // is false. Example: m_bBallHit false with ScoreScored 1 gives
                                    // NormalBallByeRun, while m_bBallHit true with ScoreScored 1
                                    // gives Normal.
                                    if (!CGameSettings.m_bBallHit && CGameSettings.ScoreScored > 0)
                                    {
                                        BallState = eBeforeBallState.NormalBallByeRun;
                                    }
                                    else
                                    {
                                        BallState = eBeforeBallState.Normal;
                                    }
                                    break;
                            }
                        }
                        break;
                }
                break;
            case CGameSettings.EBallType.NO_BALL:
                // The no-ball path does not read m_bIsFreeHit. Each state it picks builds FreeHit
                // steps in SetSequenceToExecute unless CheckGameEnd returns true.
                switch (CGameSettings.m_EMajorShot)
                {
                    case CGameSettings.EMajorShot.SixHit:
                        BallState = eBeforeBallState.NoBallWithSixWithFreeHit;
                        break;
                    case CGameSettings.EMajorShot.FourHit:
                        // A four off a no-ball becomes the bye variant when m_bBallHit is false,
                        // which adds a Bye umpire signal to its sequence.
                        if (!CGameSettings.m_bBallHit)
                        {
                            BallState = eBeforeBallState.NoBallWithFourFreeHitBye;
                        }
                        else
                        {
                            BallState = eBeforeBallState.NoBallWithFourFreeHit;
                        }
                        break;
                    default:
                        // Like the free-hit path for normal balls, this reads TempWicketType
                        // rather than WicketType.
                        switch (CGameSettings.TempWicketType)
                        {
                            case CGameSettings.EWicketType.RUNOUT:
                                BallState = eBeforeBallState.NoBallWithRunOutFreeHit;
                                break;
                            // Caught and bowled share NoBallWithCaught, whose sequence shows the
                            // NoBall signal rather than an Out signal.
                            case CGameSettings.EWicketType.CATCH:
                            case CGameSettings.EWicketType.BOWLED:
                                BallState = eBeforeBallState.NoBallWithCaught;
                                break;
                            default:
                                // Uses the same bye rule as normal deliveries: runs with
                                // m_bBallHit false give NoBallByeRun, otherwise NoBall.
                                if (!CGameSettings.m_bBallHit && CGameSettings.ScoreScored > 0)
                                {
                                    BallState = eBeforeBallState.NoBallByeRun;
                                }
                                else
                                {
                                    BallState = eBeforeBallState.NoBall;
                                }
                                break;
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Runs when the state is set up. It registers this state with the module handler and sets
    /// m_stateEvent to BeforeResetForNextBall.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        CGameFSM.ModuleHandler.setBeforeResetForNextBall(this);
        m_stateEvent = StateEvents.BeforeResetForNextBall;
    }

    /// <summary>
    /// Entry for each visit, and the call order matters. DecideTheBallType must set BallState
    /// before SetSequenceToExecute switches on it, and the step array must exist before
    /// StartExecution reads its length.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        // Cleared before the coroutine starts because StartCoroutine runs StartExecution up to its
        // first yield immediately. With an empty step array (NetsDead), InvokeResetBall is reached
        // inside this call and needs the guard already reset.
        m_InvokeResetBallCalled = false;
        // GameEventTesting runs on the match score manager before the classification reads
        // CGameSettings.
        CMatchScoreManager.GetMatchScoreManagerInstance().GameEventTesting();
        DecideTheBallType();
        // The per-ball objective event is sent only in modes other than Nets, QuickMatch,
        // OnlyBatting and Multiplayer.
        if (GameFSM.CurrentGameMode != CGameFSM.EGameMode.Nets && GameFSM.CurrentGameMode != CGameFSM.EGameMode.QuickMatch && GameFSM.CurrentGameMode != CGameFSM.EGameMode.OnlyBatting && GameFSM.CurrentGameMode != CGameFSM.EGameMode.Multiplayer)
        {
            CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.PerBall, null);
        }
        SetSequenceToExecute();
        // The handle is kept so that SkipButtonCalled, OnSkipPressed and OnExit can stop this run.
        StartExecutionReference = StartExecution();
        StartCoroutine(StartExecutionReference);
    }

    /// <summary>
    /// Waits TimeToWaitBeforeAllowingReset seconds (1 by default), then clears
    /// ControlingReExecution.
    /// </summary>
    private IEnumerator ResetReExecution()
    {
        yield return new WaitForSeconds(TimeToWaitBeforeAllowingReset);
        ControlingReExecution = false;
    }

    /// <summary>
    /// Skip path. It stops the step coroutine and the most recent delay coroutine, resets the ball
    /// at once, and removes the in-game event popup page that a step may have left open. The guard
    /// in InvokeResetBall keeps the reset from running twice if the sequence had already finished.
    /// </summary>
    public void SkipButtonCalled()
    {
        if (null != StartExecutionReference)
        {
            StopCoroutine(StartExecutionReference);
            StartExecutionReference = null;
        }
        if (null != DelayExecutionReference)
        {
            StopCoroutine(DelayExecutionReference);
            DelayExecutionReference = null;
        }
        // Runs after StartExecution is stopped, so the coroutine cannot reach its own
        // InvokeResetBall later. The guard flag covers the case where it already did.
        InvokeResetBall();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.INGAME_EVENT_POPUPS);
    }
    /// <summary>
    /// In this class, only ResetReExecution writes this flag.
    /// </summary>
    bool ControlingReExecution = false;

    IEnumerator StartExecutionReference;

    /// <summary>
    /// Holds the delay coroutine most recently started by DelayCoroutineCreater. A later DelayStep
    /// replaces the reference, so stopping through it affects the latest delay.
    /// </summary>
    IEnumerator DelayExecutionReference;

    /// <summary>
    /// Runs the step array in order. A step with m_startNextStepToo set lets the next step start in
    /// the same frame. Otherwise the loop yields until the total of completions reaches the number
    /// of steps started so far, then moves on. After the last step it resets the ball.
    /// </summary>
    IEnumerator StartExecution()
    {
        // Reset to the full count at the start of the run; callbacks from this run bring it toward
        // zero.
        m_StepsRemaingToDo = m_arrayOfStepsToExecute.Length;

        int aCurrentStepExecution = 0;
        // Total step count. The wait below compares it, minus the current index, against the
        // counter.
        int aStepsRemainingToCheck = m_arrayOfStepsToExecute.Length;
        // Collects m_delayEndByOneFrame across a group of chained steps, so one extra frame is
        // waited at the next blocking point if any step in the group asked for it.
        bool aDelayAFrame = false;
        while (aCurrentStepExecution < aStepsRemainingToCheck)
        {
            // ExecuteStep starts the step. Completion is reported later through the callback wired
            // in SetSequenceToExecute.
            m_arrayOfStepsToExecute[aCurrentStepExecution].ExecuteStep();
            aDelayAFrame = aDelayAFrame || m_arrayOfStepsToExecute[aCurrentStepExecution].m_delayEndByOneFrame;
            // Chained step: the loop advances without waiting, so this step and the next one run
            // together, and both completions are waited for at the next non-chained step.
            if (m_arrayOfStepsToExecute[aCurrentStepExecution].m_startNextStepToo)
            {
                aCurrentStepExecution++;
            }
            else
            {
                // Waits until completions reach aCurrentStepExecution + 1. Example with 3 steps:
                // at index 0 it waits while the counter is 3 or more, so one completion (counter
                // 2) releases it. At index 1 it waits while the counter is 2 or more, and at index
                // 2 while it is 1 or more, that is, until it reaches 0. If a callback never
                // arrives, this keeps yielding until the coroutine is stopped.
                while(m_StepsRemaingToDo >= (aStepsRemainingToCheck - aCurrentStepExecution))
                {
                    yield return null;
                }
                // The extra frame comes after completion and before the next step starts; the flag
                // is then cleared for the next group.
                if(aDelayAFrame)
                {
                    yield return null;
                }
                aCurrentStepExecution++;
                aDelayAFrame = false;
            }
        }
        // Also reached immediately for an empty step array, since the loop body never runs.
        InvokeResetBall();
    }

    /// <summary>
    /// Builds m_arrayOfStepsToExecute for BallState and fires its immediate side effects.
    /// Experience points, commentary, sound effects and fielder state changes happen here at build
    /// time, not when the matching step plays. Delay steps get DelayCoroutineCreater as their
    /// starter, umpire steps report through UmpireAnimationCompleted, and popup steps through
    /// EventPopupCompleted. Every step in these arrays is therefore wired to a method that
    /// decrements the counter StartExecution waits on.
    /// </summary>
    void SetSequenceToExecute()
    {
        switch (BallState)
        {
            case eBeforeBallState.FourHit:
                {
                    // The boundary's experience points are added before the popup and the umpire
                    // signal play.
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Four_Boundary);
                    // A zero-second DelayStep still goes through the DelayHandler coroutine before
                    // the counter is decremented.
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new DelayStep(){m_Delay = 0.0f, FunctionStarter = DelayCoroutineCreater},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FourRuns, popUpCompletedCallBack = EventPopupCompleted},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Four, aCallBack = UmpireAnimationCompleted}

                    };
                    break;
                }
            case eBeforeBallState.SixHit:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Six_Boundary);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new DelayStep(){m_Delay = 0.0f, FunctionStarter = DelayCoroutineCreater},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.SixRuns, popUpCompletedCallBack = EventPopupCompleted},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Six, aCallBack = UmpireAnimationCompleted}

                    };
                    break;
                }
            case eBeforeBallState.WicketCaught:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Catch);
                    // The fielding module switches to its celebration state right away, while the
                    // 3-second delay below holds back the caught popup.
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 3.0f, FunctionStarter = DelayCoroutineCreater},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.caught, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted}
                    
                    
                    };
                    break;
                }
            case eBeforeBallState.WicketBowled:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Clean_Bowled);
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);
                    // Bowled commentary starts here, 0.5 seconds before the Bowled popup step
                    // begins.
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.bowled);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 0.5f, FunctionStarter = DelayCoroutineCreater},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Bowled, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted}
                    
                    
                    };
                    break;
                }
            case eBeforeBallState.DeadBall:
                {
                    // Called while the sequence is being built. The sequence itself has no popup
                    // or delay, only the umpire's DeadBall animation.
                    GameFSM.KeepBowlerAwayFromUmpire();
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.DeadBall, aCallBack = UmpireAnimationCompleted}
                    };
                    break;
                }
            case eBeforeBallState.DeadBallWithFreeHit:
                {
                    GameFSM.KeepBowlerAwayFromUmpire();
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.freehit);
                    // Unlike the other free-hit states, this one has no CheckGameEnd test, so the
                    // FreeHit signal and popup are always included.
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.DeadBall, aCallBack = UmpireAnimationCompleted},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    break;
                }
            case eBeforeBallState.WideBall:
                {
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.wideball);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted}
                    };
                    break;
                }
            case eBeforeBallState.WideBallWithFourHitFreeHit:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Four_Boundary);
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.freehit);
                    // CheckGameEnd is asked with a fixed 5 runs. When it returns true, the
                    // trailing pause, FreeHit signal and FreeHit popup are left out. The leading
                    // delay, four popup, Wide, Bye and Four signals are the same in both branches.
                    if (CheckGameEnd(5))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 0.0f, FunctionStarter = DelayCoroutineCreater},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FourRuns, popUpCompletedCallBack = EventPopupCompleted},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Four, aCallBack = UmpireAnimationCompleted},


                    };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 0.0f, FunctionStarter = DelayCoroutineCreater},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FourRuns, popUpCompletedCallBack = EventPopupCompleted},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Four, aCallBack = UmpireAnimationCompleted},


                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            case eBeforeBallState.WideBallWithFreeHit:
                {
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.freehit);
                    // If CheckGameEnd(1) is true, the sequence is only the Wide signal. Otherwise
                    // a 0.1-second pause, the FreeHit signal and the FreeHit popup follow.
                    if (CheckGameEnd(1))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                          new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted}


                    };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            case eBeforeBallState.WideBallWithFreeHitBye:
                {
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.freehit);
                    // The run count passed to CheckGameEnd is ScoreScored plus one; for example,
                    // ScoreScored 2 checks 3 runs. Both branches show Wide then Bye, and only the
                    // false branch appends the free-hit steps.
                    if (CheckGameEnd(CGameSettings.ScoreScored + 1))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted},


                    };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted},


                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            case eBeforeBallState.WideBallWithRunOut:
                {
                    // A run out on a wide has no CheckGameEnd test. The RunOut popup and Out
                    // signal come before the WideBall signal.
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Runout);
                    GameFSM.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_wideball_01);

                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.RunOut, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted}

                    };
                    break;
                }
            case eBeforeBallState.WideBallWithFour:
                {
                    // Has the same steps as the CheckGameEnd-true branch of
                    // WideBallWithFourHitFreeHit, with no free-hit steps and no CheckGameEnd test.
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Four_Boundary);
                    GameFSM.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_wideball_01);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new DelayStep(){m_Delay = 0.0f, FunctionStarter = DelayCoroutineCreater},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FourRuns, popUpCompletedCallBack = EventPopupCompleted},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Four, aCallBack = UmpireAnimationCompleted}


                    };
                    break;
                }
            case eBeforeBallState.WicketStumping:
                {
                    // A plain stumping adds no experience points here and does not switch the
                    // fielders to celebration. It plays the wicket crowd sound and shows the Out
                    // popup after 0.7 seconds.
                    GameFSM.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_crowd_cheer_wicket_01);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 0.7f, FunctionStarter = DelayCoroutineCreater},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Out, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},

                    };
                    break;
                }
            case eBeforeBallState.WicketLBW:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.LBW);
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.lbw);
                    // The celebration coroutine is started directly and its handle is not stored,
                    // so SkipButtonCalled, OnSkipPressed and OnExit do not stop it. Its 3-second
                    // wait matches the 3-second DelayStep before the LBW popup.
                    StartCoroutine(PlayCelebrationAfterDelay(3.0f));
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 3.0f, FunctionStarter = DelayCoroutineCreater},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Lbw, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},

                    };
                    break;
                }
            case eBeforeBallState.WicketRunOut:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Runout);
                    // For a run out, celebration and commentary start immediately. The sequence
                    // has no leading delay, so the RunOut popup is the first step.
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);

                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.runout);

                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.RunOut, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},

                    };
                    break;
                }
            case eBeforeBallState.NoBall:
                {
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.noball);
                    // If CheckGameEnd(1) is true, only the NoBall signal remains. If false, a
                    // 0.1-second pause, the FreeHit signal and the FreeHit popup follow.
                    if (CheckGameEnd(1))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted}
                    };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            case eBeforeBallState.NoBallWithFourFreeHit:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Four_Boundary);
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.freehit);
                    // Tested with 5 runs. When true, the sequence is the four popup and Four
                    // signal without the NoBall signal. When false, it shows NoBall, then Four,
                    // then the free-hit steps.
                    if (CheckGameEnd(5))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FourRuns, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Four, aCallBack = UmpireAnimationCompleted},

                    };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FourRuns, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Four, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            case eBeforeBallState.NoBallWithFourFreeHitBye:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Four_Boundary);
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.freehit);
                    // Both branches keep the NoBall, Bye and Four signals; CheckGameEnd(5) decides
                    // only whether the free-hit steps are appended.
                    if (CheckGameEnd(5))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FourRuns, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},


                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Four, aCallBack = UmpireAnimationCompleted},


                    };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FourRuns, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},


                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Four, aCallBack = UmpireAnimationCompleted},


                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            case eBeforeBallState.NoBallWithSixWithFreeHit:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Six_Boundary);
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.freehit);
                    // Tested with 7 runs. Both branches show the six popup and the NoBall and Six
                    // signals, and the false branch appends the free-hit steps.
                    if (CheckGameEnd(7))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new DelayStep(){m_Delay = 0.0f, FunctionStarter = DelayCoroutineCreater},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.SixRuns, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Six, aCallBack = UmpireAnimationCompleted},
                    

                    };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new DelayStep(){m_Delay = 0.0f, FunctionStarter = DelayCoroutineCreater},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.SixRuns, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Six, aCallBack = UmpireAnimationCompleted},
                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            case eBeforeBallState.NoBallWithRunOutFreeHit:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Runout);
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.runout);
                    // Uses ScoreScored plus one, like the no-ball bye case. The RunOut popup and
                    // Out signal come first, then NoBall, with free-hit steps only when
                    // CheckGameEnd is false.
                    if (CheckGameEnd(CGameSettings.ScoreScored + 1))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.RunOut, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},


                    };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.RunOut, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            case eBeforeBallState.WicketNotOut:
                {
                    // Reached for free-hit dismissals and for UMPIRE_NOT_OUT. A 1-second pause
                    // precedes the NotOut signal, and no experience points or commentary are
                    // added.
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 1.0f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NotOut, aCallBack = UmpireAnimationCompleted},

                    };
                    break;
                }
            case eBeforeBallState.Normal:
                {
                    // A delivery with nothing to signal just waits 0.5 seconds before the ball is
                    // reset.
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 0.5f, FunctionStarter = DelayCoroutineCreater},

                    };
                    // When CDebugSettings.Instance.UseOnceForFieldingCheat is set, the array is
                    // replaced with a single 1-second delay.
                    if (CDebugSettings.Instance.UseOnceForFieldingCheat)
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 1.0f, FunctionStarter = DelayCoroutineCreater}
                        };
                    }
                    break;
                }
            case eBeforeBallState.NormalBallByeRun:
                {
                    // A bye on a legal delivery gets one Bye signal and no commentary.
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted}

                    };
                    break;
                }
            case eBeforeBallState.WideBallByeRun:
                {
                    // Byes off a wide play commentary, the Wide signal, a short pause and the Bye
                    // signal. There is no CheckGameEnd test and no free-hit step.
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.byerun);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted}

                    };
                    break;
                }
            case eBeforeBallState.NoBallByeRun:
                {
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.byerun);
                    // CheckGameEnd gets ScoreScored plus one; for example, ScoreScored 1 checks 2
                    // runs. The false branch appends the free-hit steps after the Bye signal.
                    if (CheckGameEnd(CGameSettings.ScoreScored + 1))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted}

                    };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Bye, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},

                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            // An empty array makes StartExecution skip its loop and call InvokeResetBall during
            // OnEnter, so a nets dead ball resets with no pause.
            case eBeforeBallState.NetsDead:
                {
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]
                    {

                    };
                    break;
                }
            // The other three nets outcomes each use a single 1.5-second pause with no umpire
            // signal or popup.
            case eBeforeBallState.NetsNoBall:
                {
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]
                    {

                      new DelayStep(){m_Delay = 1.5f, FunctionStarter = DelayCoroutineCreater}
                    };
                    break;
                }
            case eBeforeBallState.NetsWideBall:
                {
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]
                    {
                      new DelayStep(){m_Delay = 1.5f, FunctionStarter = DelayCoroutineCreater}
                    };
                    break;
                }
            case eBeforeBallState.NetsNormal:
                {
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]
                    {
                      new DelayStep(){m_Delay = 1.5f, FunctionStarter = DelayCoroutineCreater}
                    };
                    break;
                }
            // For a catch or bowled on a no-ball, fielders celebrate, free-hit commentary plays
            // and a 1.5-second pause precedes the NoBall signal. CheckGameEnd(1) decides whether
            // the free-hit steps follow.
            case eBeforeBallState.NoBallWithCaught:
                {
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.freehit);
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);
                    if (CheckGameEnd(1))
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                            new DelayStep(){m_Delay = 1.5f, FunctionStarter = DelayCoroutineCreater},
                            new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},
                        };
                    }
                    else
                    {
                        m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new DelayStep(){m_Delay = 1.5f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.NoBall, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.FreeHit, aCallBack = UmpireAnimationCompleted},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.FreeHit, popUpCompletedCallBack = EventPopupCompleted}
                    };
                    }
                    break;
                }
            // A stumping off a wide without a hatrick adds no experience points. The Out popup and
            // signal come first, then the Wide signal after 0.1 seconds.
            case eBeforeBallState.WideBallWithStumping:
                {
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);
                    GameFSM.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_crowd_cheer_wicket_01);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]
                    {
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Out, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                       new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted}

                    };
                    break;
                }
            case eBeforeBallState.WideBallWithStumpingHatrick:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Wicket_Hatrick);
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.hattrick);

                    // Here the Hattrick popup sits between the Out signal and the Wide signal. In
                    // the other hatrick sequences it comes right after the dismissal popup and
                    // before the Out signal.
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Out, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Hattrick, popUpCompletedCallBack = EventPopupCompleted},

                        new DelayStep(){m_Delay = 0.1f, FunctionStarter = DelayCoroutineCreater},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.WideBall, aCallBack = UmpireAnimationCompleted},

                    };
                    break;
                }
            case eBeforeBallState.WicketLBWHatrick:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.LBW);
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Wicket_Hatrick);
                    // The celebration here waits 0.5 seconds instead of 3, in step with the
                    // 0.5-second DelayStep. As in the plain LBW case, its coroutine handle is not
                    // kept.
                    StartCoroutine(PlayCelebrationAfterDelay(0.5f));
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.hattrick);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{
                        new DelayStep(){m_Delay = 0.5f, FunctionStarter = DelayCoroutineCreater},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Lbw, popUpCompletedCallBack = EventPopupCompleted},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Hattrick, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},

                    };
                    break;
                }
            case eBeforeBallState.WicketCaughtHatrick:
                {
                    // Two experience-point events are added, one for the dismissal kind and one
                    // for the hatrick. This sequence has no leading delay before the caught popup.
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Catch);
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Wicket_Hatrick);
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.hattrick);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.caught, popUpCompletedCallBack = EventPopupCompleted},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Hattrick, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted},
                    
                    
                    };
                    break;
                }
            case eBeforeBallState.WicketBowledHatrick:
                {
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Clean_Bowled);
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Wicket_Hatrick);
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);
                    CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.hattrick);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 0.5f, FunctionStarter = DelayCoroutineCreater},

                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Bowled, popUpCompletedCallBack = EventPopupCompleted},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Hattrick, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted}
                    
                    
                    };
                    break;
                }
            case eBeforeBallState.WicketStumpingHatrick:
                {
                    // Only the hatrick experience points are added for a stumping hatrick; there
                    // is no separate stumping event.
                    CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Wicket_Hatrick);
                    
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);
                     CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.hattrick);
                    m_arrayOfStepsToExecute = new BaseExecutionStep[]{

                        new DelayStep(){m_Delay = 0.5f, FunctionStarter = DelayCoroutineCreater},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Out, popUpCompletedCallBack = EventPopupCompleted},
                        new EventPopupStep(){a_PopupToShow = CIngameEventPopups.eInGamePopUp.Hattrick, popUpCompletedCallBack = EventPopupCompleted},
                        new UmpireAnimationStep(){a_StateEvents = CUmpireState.StateEvents.Out, aCallBack = UmpireAnimationCompleted}
                    
                    
                    };
                    break;
                }
            // States with no case above leave m_arrayOfStepsToExecute unchanged and fire no side
            // effects.
            default:
                break;
        }
    }

    /// <summary>
    /// In the second innings, returns true when the batting side's total plus a_Runs passes the
    /// other side's total, using the comparisons below. In the first innings it returns false, so
    /// the full sequences with free-hit steps are used. a_Runs defaults to 0, but the callers in
    /// this class pass 1, 5, 7 or ScoreScored + 1.
    /// </summary>
    bool CheckGameEnd(int a_Runs = 0)
    {
        bool aEnd = false;
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
        {
            // aUserScore holds m_OpponentMatchData's total and aOppScore holds m_UserMatchData's
            // total. The comparisons below are written against these local names.
            int aUserScore = GameFSM.MatchScoreManager.m_OpponentMatchData.m_TotalScore;
            int aOppScore = GameFSM.MatchScoreManager.m_UserMatchData.m_TotalScore;
            if (CGameSettings.IsPlayerBatting)
            {
                // Player batting: true when the user total plus a_Runs exceeds the opponent total.
                // Example: opponent 150, user 145 and a_Runs 5 give 150 < 150, which is false;
                // a_Runs 7 gives 150 < 152, which is true.
                if (aUserScore < (aOppScore + a_Runs))
                {
                    aEnd = true;
                }
            }
            else
            {
                // Player not batting: true when the opponent total plus a_Runs exceeds the user
                // total. Example: opponent 96, user 100 and a_Runs 5 give 101 > 100, which is
                // true; a_Runs 1 gives 97 > 100, which is false.
                if ((aUserScore + a_Runs) > aOppScore)
                {
                    aEnd = true;
                }
            }
        }
        return aEnd;
    }

    /// <summary>
    /// Completion callback for umpire steps. The signal kind passed in is not used, so any umpire
    /// completion counts toward the current step.
    /// </summary>
    void UmpireAnimationCompleted(CUmpireState.StateEvents stateEvents)
    {
        m_StepsRemaingToDo--;
    }

    /// <summary>
    /// Guard so that the umpire alert animation and the ball reset happen at most once per visit;
    /// OnEnter clears it.
    /// </summary>
    bool m_InvokeResetBallCalled = false;

    /// <summary>
    /// Called from the end of StartExecution and from SkipButtonCalled; whichever comes first does
    /// the work.
    /// </summary>
    void InvokeResetBall()
    {
        if (!m_InvokeResetBallCalled)
        {
            // The umpire is put into the alert animation before the gameplay ball is reset.
            CObjectBehaviourSingleton<CUmpireModuleHandler>.Instance.PlayInAnimatiorUmpire(GameFSM.AnimationHashIDs.UM_Umpire_State_Alert);
            CGameModuleHandler.Instance.ResetGamePlayBall();
            m_InvokeResetBallCalled = true;
        }
    }

    #region Initialization

    /// <summary>
    /// Leaves the state without resetting the ball: it stops the coroutines through OnSkipPressed
    /// and sets BallState to None.
    /// </summary>
    public override void OnExit()
    {

        m_arrayOfStepsToExecute = null; // This will make sure that the steps are removed from memory when we return to the menu
        // Stopping StartExecution here means that leaving mid-sequence does not later trigger
        // InvokeResetBall from this run.
        OnSkipPressed();
        BallState = eBeforeBallState.None;
        base.OnExit();

    }

    /// <summary>
    /// Stops the step coroutine and the latest delay coroutine without resetting the ball or
    /// removing popups. SkipButtonCalled makes the same stops and also resets and closes the popup
    /// page. Coroutines from PlayCelebrationAfterDelay are not stopped here.
    /// </summary>
    public void OnSkipPressed()
    {
        if (null != StartExecutionReference)
        {
            StopCoroutine(StartExecutionReference);
            StartExecutionReference = null;
        }
        if (null != DelayExecutionReference)
        {
            StopCoroutine(DelayExecutionReference);
            DelayExecutionReference = null;
        }
    }

    // Method to handle events after pop complete
    private void EventPopupCompleted(CIngameEventPopups.eInGamePopUp a_CurrentPopUp)
    {
        // Removing the page here closes the popup as soon as it reports completion, before
        // StartExecution moves on.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.INGAME_EVENT_POPUPS);
        m_StepsRemaingToDo--;
    }

    /// <summary>
    /// Starter given to every DelayStep. It stores the new DelayHandler coroutine in
    /// DelayExecutionReference, replacing any earlier handle.
    /// </summary>
    private void DelayCoroutineCreater( float aDelay)
    {
        DelayExecutionReference =  DelayHandler(aDelay);
        StartCoroutine(DelayExecutionReference);
    }

    /// <summary>
    /// Decrements the counter after aDelay seconds. If the coroutine is stopped before then, the
    /// decrement does not happen and StartExecution stays blocked until it is stopped too.
    /// </summary>
    IEnumerator DelayHandler( float aDelay)
    {
        yield return new WaitForSeconds(aDelay);
        m_StepsRemaingToDo--;
    }
    /// <summary>
    /// Puts the wicket keeper and the fielders into their celebration states after a_Time seconds;
    /// the LBW cases use it.
    /// </summary>
    IEnumerator PlayCelebrationAfterDelay(float a_Time)
    {
        yield return new WaitForSeconds(a_Time);
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperCelebrationState);
        CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCelebrationState);
    }

#endregion

}
