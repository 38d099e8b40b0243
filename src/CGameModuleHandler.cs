using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LORROTEC;

/// <summary>
/// Awake writes this component into the static Instance property, so Instance points at whichever
/// CGameModuleHandler woke most recently.
/// </summary>
public class CGameModuleHandler : CObjectBehaviour
{
    public string probability = "2"; 
    /// <summary>
    /// Backing field for the static Instance property, assigned in Awake.
    /// </summary>
    static CGameModuleHandler m_ModuleHandler;

    /// <summary>
    /// Static backing field for LevelModule, readable and writable without an instance through the
    /// static property.
    /// </summary>
    static CLevelingModule m_LevelModule;
    public static CGameModuleHandler Instance
    {
        get { return CGameModuleHandler.m_ModuleHandler; }
        set { CGameModuleHandler.m_ModuleHandler = value; }
    }

    public static CLevelingModule LevelModule
    {
        get { return CGameModuleHandler.m_LevelModule; }
        set { CGameModuleHandler.m_LevelModule = value; }
    }
    
    /// <summary>
    /// Registered handlers that are driven in a loop each frame. The list is created on first
    /// access through ModuleHandlersList, so AddModuleHandlerToList can be called before anything
    /// else touches it.
    /// </summary>
    List<CBaseModuleHandler> m_listOfModuleHandlers;
    public List<CBaseModuleHandler> ModuleHandlersList
    {
        get 
        {
            // Lazy creation keeps callers of ModuleHandlersList from ever receiving null.
            if (m_listOfModuleHandlers == null)
            {
                m_listOfModuleHandlers = new List<CBaseModuleHandler>();
            }
            return m_listOfModuleHandlers;
        }
    }

    void Awake()
    {
        // Unity calls Awake before Start, so the static Instance is set before this object's own
        // OnStart path runs.
        Instance = this;
    }

    public void SetupAnimationHashIDs()
    {
    }


    /// <summary>
    /// Cached handler references filled lazily by the properties below. The bowling and ball
    /// entries come from their singletons, while in-game, fielding and batsman are looked up by
    /// type in the registered list.
    /// </summary>
    CInGameModuleHandler m_InGameModuleHandler;
    CFieldingModuleHandler m_FieldingModuleHandler;
    CBowlingModuleHandler m_bowlingModuleHandler;
    CBallModuleHandler m_ballModuleHandler;
    CBatsmanModuleHandler m_batsmanModuleHandler;

	// Use this for initialization
	protected override void OnStart () 
    {
        base.OnStart();
	}

	/// <summary>
	/// Per-frame tick: the base update runs first, then each non-null registered handler, then the
	/// singleton handlers in a fixed order. OnFixGameUpdate and OnLateGameUpdate use the same
	/// order.
	/// </summary>
	protected override void OnGameUpdate (float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        // Iterating with foreach means a handler must not add itself to or remove itself from the
        // list during GameUpdate, because List enumeration throws when the collection changes
        // mid-loop.
        foreach(CBaseModuleHandler moduleHandler in ModuleHandlersList)
        {
            if (moduleHandler != null)
            {
                moduleHandler.GameUpdate(a_fDeltaTime);
            }
        }

        // The singleton handlers are ticked directly after the list entries, in the order stumps,
        // wicket keeper, bowling, ball, umpire, camera.
        CStumpsModuleHandler.Instance.GameUpdate(a_fDeltaTime);
        CWicketKeeperModuleHandler.Instance.GameUpdate(a_fDeltaTime);
        CBowlingModuleHandler.Instance.GameUpdate(a_fDeltaTime);
        CBallModuleHandler.Instance.GameUpdate(a_fDeltaTime);
        CUmpireModuleHandler.Instance.GameUpdate(a_fDeltaTime);
        CCameraModuleHandler.Instance.GameUpdate(a_fDeltaTime);
    }

    /// <summary>
    /// Shutdown stops every non-null listed handler, then empties the list, then stops the
    /// singletons. The cached handler fields above are not cleared here, so the properties keep
    /// returning the objects found before the stop.
    /// </summary>
    protected override void OnStop()
    {
        base.OnStop();
        //Remove all Listeners from the List and empty the list.
        foreach (CBaseModuleHandler moduleHandler in ModuleHandlersList)
        {
            if (moduleHandler != null)
            {
                moduleHandler.DoStop();
            }
        }
        // After Clear, later loops such as SetupAllModuleHandler and OnGameUpdate see no
        // registered handlers until they are added again with AddModuleHandlerToList.
        ModuleHandlersList.Clear();

        CStumpsModuleHandler.Instance.DoStop();
        CWicketKeeperModuleHandler.Instance.DoStop();
        CBowlingModuleHandler.Instance.DoStop();
        CBallModuleHandler.Instance.DoStop();
        CUmpireModuleHandler.Instance.DoStop();
        CCameraModuleHandler.Instance.DoStop();
    }

    /// <summary>
    /// Builds a predicate that matches a handler whose runtime type is exactly the same as the
    /// given one's. Unlike GetInstance, a subclass does not match.
    /// </summary>
    static System.Predicate<CBaseModuleHandler> ByModuleType(CBaseModuleHandler manager)
    {
        return delegate(CBaseModuleHandler manager_)
        {
            return manager.GetType() == manager_.GetType();
        };
    }

    /// <summary>
    /// Linear search of the registered list for the first handler whose runtime type is T or
    /// derives from T. If the list was never created or holds no such handler, an error is logged
    /// and null is returned. For a list [in-game, fielding, batsman], asking for
    /// CFieldingModuleHandler returns the entry at index 1.
    /// </summary>
    private T GetInstance<T>() where T : CBaseModuleHandler
    {
        if (m_listOfModuleHandlers != null)
        {
            for (int index = 0; index < m_listOfModuleHandlers.Count; index++)
            {
                // IsAssignableFrom lets a subclass of T satisfy the lookup, so the first
                // compatible entry wins even if a more exact type appears later.
                if (typeof(T).IsAssignableFrom(m_listOfModuleHandlers[index].GetType()))
                {
                    return (T)m_listOfModuleHandlers[index];
                }
            }
        }

        DebugUtils.Error("Module Handler not Found!");
        return null;
    }

    /// <summary>
    /// Lazily resolved from the registered list. A failed lookup returns null and is not cached, so
    /// every access retries the search and logs the error again until an in-game handler is
    /// registered.
    /// </summary>
    public CInGameModuleHandler InGameModuleHandler
    {
        get
        {
            if (m_InGameModuleHandler == null)
            {
                m_InGameModuleHandler = this.GetInstance<CInGameModuleHandler>();
            }
            return m_InGameModuleHandler;
        }
    }

    /// <summary>
    /// Lazily resolved from the registered list. Most fielding facades below go through this
    /// property, so they need a CFieldingModuleHandler to be registered first.
    /// </summary>
    public CFieldingModuleHandler FieldingModuleHandler
    {
        get
        {
            if (m_FieldingModuleHandler == null)
            {
                m_FieldingModuleHandler = this.GetInstance<CFieldingModuleHandler>();
            }
            return m_FieldingModuleHandler;
        }
    }

    /// <summary>
    /// Unlike the list-based properties, this one takes the bowling handler from its static
    /// singleton, so it works even if that handler was never added to the list.
    /// </summary>
    public CBowlingModuleHandler BowlingModuleHandler
    {
        get
        {
            if (m_bowlingModuleHandler == null)
            {
                m_bowlingModuleHandler = CBowlingModuleHandler.Instance;
            }
            return m_bowlingModuleHandler;
        }

    }

    /// <summary>
    /// Taken from the ball handler's static singleton and cached on first use.
    /// </summary>
    public CBallModuleHandler BallModuleHandler
    {
        get
        {
            if (m_ballModuleHandler == null)
            {
                m_ballModuleHandler = CBallModuleHandler.Instance;
            }
            return m_ballModuleHandler;
        }

    }


    /// <summary>
    /// Lazily resolved from the registered list. The striker, non-striker and batting AI facades
    /// all depend on it.
    /// </summary>
    public CBatsmanModuleHandler BatsmanModuleHandler
    {
        get
        {
            if (m_batsmanModuleHandler == null)
            {
                m_batsmanModuleHandler = this.GetInstance<CBatsmanModuleHandler>();
            }
            return m_batsmanModuleHandler;
        }
    }

	/// <summary>
	/// Calls DoStart on the first registered handler whose ModuleHandlerType equals the given value
	/// and stops searching. If no handler matches, nothing happens.
	/// </summary>
	public void InitModuleHandler (CBaseModuleHandler.EModuleHandler a_eModuleHandlerType)
    {
        foreach (CBaseModuleHandler moduleHandler in ModuleHandlersList)
        {
            if (moduleHandler.ModuleHandlerType == a_eModuleHandlerType)
            {
                moduleHandler.DoStart();
                break;
            }
        }
	}

    /// <summary>
    /// Calls DoStop on the first handler of the given type but leaves it in the list, so it still
    /// receives GameUpdate, FixGameUpdate and LateGameUpdate unless RemoveModuleHandlerFromList is
    /// called.
    /// </summary>
    public void DestroyModuleHandler(CBaseModuleHandler.EModuleHandler a_eModuleHandlerType)
    {
        foreach (CBaseModuleHandler moduleHandler in ModuleHandlersList)
        {
            if (moduleHandler.ModuleHandlerType == a_eModuleHandlerType)
            {
                moduleHandler.DoStop();
                break;
            }
        }
    }

    /// <summary>
    /// No duplicate check is made. A handler added twice is ticked twice per frame and started
    /// twice by SetupAllModuleHandler.
    /// </summary>
    public void AddModuleHandlerToList(CBaseModuleHandler a_moduleHandler)
    {
        ModuleHandlersList.Add(a_moduleHandler);
    }

    /// <summary>
    /// List.Remove drops only the first matching occurrence and does nothing if the handler is
    /// absent.
    /// </summary>
    public void RemoveModuleHandlerFromList(CBaseModuleHandler a_moduleHandler)
    {
        ModuleHandlersList.Remove(a_moduleHandler);
    }

    /// <summary>
    /// Returns the first registered handler with the given enum type, cast to T, or null if none
    /// matches. The explicit cast throws InvalidCastException if the matching handler is not
    /// actually a T.
    /// </summary>
    public T GetModuleHandlerFromList<T>(CBaseModuleHandler.EModuleHandler a_eModuleHandlerType) where T : CBaseModuleHandler
    {
        foreach (CBaseModuleHandler moduleHandler in ModuleHandlersList)
        {
            if (moduleHandler.ModuleHandlerType == a_eModuleHandlerType)
            {
                return (T)moduleHandler;
            }
        }
        return null;
    }

    /// <summary>
    /// Decides whether the ball has reached the boundary. It measures the ball's horizontal
    /// distance from the world origin, and if a fielder is in a catching state, adds that catch
    /// animation's frame offset. At or beyond CGameSettings.m_BoundaryCheck it records a six when
    /// the ball has not bounced, or a four when it has. When neither the distance test nor
    /// aCallFromBoundary applies, ScoreScored is left as it was.
    /// </summary>
    internal void CalculateRunScored(bool aCallFromBoundary=false)
    {
        int score = 0;
        Vector3 pos = CBallModuleHandler.Instance.Ball.transform.position;
        // Height is dropped so only ground distance counts. For a ball at (30, 2, 40), the vector
        // becomes (30, 0, 40) and its magnitude is 50.
        pos.y = 0;
        float powFactor=pos.magnitude;
        // The pure ball distance is published before any catch offset is added, so
        // DistanceTravelled never includes the animation adjustment.
        CGameSettings.DistanceTravelled = powFactor;
        float distancetravelled=powFactor;

        // During a standing or jumping catch, the absolute z of the animation's catch frame plus
        // 0.17 is added. A ball caught near the rope can therefore be judged over the boundary
        // even though the ball itself has not reached it.
        if (CFieldingFSM.Instance.CurrentState.TransitionEvent == CFieldingState.StateEvents.FielderCatchingState)
        {
            Vector3 catchframe = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_catch_1);
            distancetravelled += Mathf.Abs(catchframe.z) + 0.17f;
        }
        else if (CFieldingFSM.Instance.CurrentState.TransitionEvent == CFieldingState.StateEvents.FielderJumpCatchState)
        {
            Vector3 catchframe = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_jump_catch);
            distancetravelled += Mathf.Abs(catchframe.z) + 0.17f;
        }

        // Inclusive comparison: with m_BoundaryCheck at 50, the ball at distance 50 from the
        // earlier example counts as a boundary.
        if (distancetravelled >= CGameSettings.m_BoundaryCheck)
        {
            CGameSettings.m_bBoundaryHit = true;
            // IsFirstBounce false means no bounce has been recorded yet, which gives 6. Otherwise
            // the result is 4.
            if (!CGameSettings.IsFirstBounce)
                score = 6;
            else
                score = 4;
            CGameSettings.ScoreScored = score;
        }

        // A caller reporting a boundary contact forces the boundary result whatever the measured
        // distance, using the same bounce rule.
        if (aCallFromBoundary)
        {
            CGameSettings.m_bBoundaryHit = true;
            if (!CGameSettings.IsFirstBounce)
                score = 6;
            else
                score = 4;
            CGameSettings.ScoreScored = score;
        }
    }

    #region FielderFunctions

    /// <summary>
    /// After the bat hits the ball outside Nets mode, the fielders switch to their fielding state
    /// straight away, while the camera handover waits 0.2 seconds in a coroutine. In Nets mode
    /// neither happens.
    /// </summary>
    internal void CameraBallBatHit(CCameraBallHitData a_oBallHitData)
    {
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets)
            return;

        StartCoroutine(WaitForShiftingCameraFromBatsman(0.2f, a_oBallHitData));
        FieldingModuleHandler.ChangeStateTo(CFieldingState.StateEvents.FielderFieldingState);
    }

    /// <summary>
    /// Coroutine that waits the given seconds before passing the hit data to the camera handler.
    /// Like any Unity coroutine, it does not resume if this GameObject is deactivated or destroyed
    /// first.
    /// </summary>
    IEnumerator WaitForShiftingCameraFromBatsman(float aSec, CCameraBallHitData a_oBallHitData)
    {
        yield return new WaitForSeconds(aSec);
        CCameraModuleHandler.Instance.CameraBallBatHit(a_oBallHitData);
    }


    /// <summary>
    /// Thin pass-throughs to the fielding handler. Each one resolves FieldingModuleHandler, so a
    /// CFieldingModuleHandler must already be registered in the list.
    /// </summary>
    internal GameObject CreateDummyBall() 
    {
        return FieldingModuleHandler.CreateDummyBall();
    }

    /// <summary>
    /// Returns the fielding handler's dummyBall field as it is, which may be null if
    /// CreateDummyBall has not been called.
    /// </summary>
    internal GameObject GetDummyBallInstance()
    {
        return FieldingModuleHandler.dummyBall;
    }

    /// <summary>
    /// Hands the bat-hit projectile data to the fielding handler so its AI can plan a route to the
    /// ball.
    /// </summary>
    internal void GetBallValuesInSimulationForFieldingAI(CProjectileDataWithDirectionElevation a_shot)
    {
        FieldingModuleHandler.GetBallValuesInSimulationForFieldingAI(a_shot);
    }
    
    /// <summary>
    /// Same fielding AI planning, entered for the case where the wicket keeper has missed the ball.
    /// </summary>
    internal void GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall()
    {
        FieldingModuleHandler.GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall();
    }

    internal void FieldingChangeStateTo(CFieldingState.StateEvents a_StateEvents)
    {
        FieldingModuleHandler.ChangeStateTo(a_StateEvents);
    }

    /// <summary>
    /// Order matters: the AI data is corrected by CheckIfBowlerIsFielding before the fielding state
    /// change, so the state receives the adjusted nearest-fielder list. Only then are the bowler
    /// sent to the non-striker stumps, a fielder sent to the striker stumps when the keeper is
    /// fielding, and the remaining fielders put in idle while they watch the ball.
    /// </summary>
    internal void FieldingChangeStateTo(CFieldingState.StateEvents a_StateEvents, CFieldingAIData a_FieldingAIData)
    {
        // The bowler-fielding flag is set here for every call of this overload, before the check
        // below decides anything.
        BowlingModuleHandler.m_bBowlerFielding = true;
        // Indexing by FielderID throws ArgumentOutOfRangeException if the AI data names a fielder
        // beyond the list.
        CFielder fielder = FieldingModuleHandler.ListOfFielder[a_FieldingAIData.FielderID];
        a_FieldingAIData = CheckIfBowlerIsFielding(a_FieldingAIData);
        FieldingModuleHandler.ChangeStateTo(a_StateEvents, a_FieldingAIData);
        SendBowlerToNonStrikerStumps(a_FieldingAIData);
        // The striker-end stumps need covering only while the wicket keeper is one of the fielders
        // chasing the ball.
        if (FieldingModuleHandler.IsWicketKeeperFielding())
        {
            SendFielderToStrikerStumps(a_FieldingAIData);
        }
        PutFieldersNotFieldingInIdleAndMakeThemLookAtTheBall(a_FieldingAIData);
    }

    private void SendBowlerToNonStrikerStumps(CFieldingAIData a_FieldingAIData)
    {
        FieldingModuleHandler.SendBowlerToNonStrikerStumps(a_FieldingAIData);
    }

    private void SendFielderToStrikerStumps(CFieldingAIData a_FieldingAIData)
    {
        FieldingModuleHandler.SendFielderToStrikerStumps(a_FieldingAIData);
    }

    internal void SendStumpingFielderToIdle()
    {
        FieldingModuleHandler.SendStumpingFielderToIdle();
    }

    private void PutFieldersNotFieldingInIdleAndMakeThemLookAtTheBall(CFieldingAIData a_FieldingAIData)
    {
        FieldingModuleHandler.PutFieldersNotFieldingInIdleAndMakeThemLookAtTheBall(a_FieldingAIData);
    }

    /// <summary>
    /// Adjusts the AI plan around the bowler. If the chosen fielder is the bowler, the bowler's
    /// attempt triggers are disabled and it plays the fielder alert animation, while the data stays
    /// unchanged. Otherwise the nearest-fielder list is scanned, and if the bowler appears in it,
    /// the list is replaced by one other fielder. Example: FielderID 3 with nearest entries 5 and
    /// 2, where fielder 5 is the bowler, becomes a single entry pointing at fielder 0, provided
    /// fielder 0 is neither fielder 3 nor the bowler.
    /// </summary>
    private CFieldingAIData CheckIfBowlerIsFielding(CFieldingAIData a_FieldingAIData)
    {
        CFielder fielder = FieldingModuleHandler.ListOfFielder[a_FieldingAIData.FielderID];
        // Players are matched by m_iID rather than by object, because the bowler and fielder
        // components are different scripts.
        if (CBowlingModuleHandler.Instance.Bowler.IGPlayer.m_iID == fielder.IGPlayer.m_iID)
        {
            BowlingModuleHandler.Bowler.DisableAllAttemptTriggers();
            BowlingModuleHandler.m_bBowlerFielding = true;
            fielder.PlayAnimationInAnimator(CGameFSM.Instance.AnimationHashIDs.FL_sfielder_alert);
        }
        else
        {
            for (int index = 0; index < a_FieldingAIData.NearestFieldersList.Count; index++)
            {
                // List values are stored as objects and read back through their string form. A
                // value that is not an integer string makes int.Parse throw FormatException.
                int fielderIndex = int.Parse(a_FieldingAIData.NearestFieldersList.GetByIndex(index).ToString());
                int fielderId = -1;

                // An index beyond the fielder list leaves fielderId at -1 instead of throwing.
                if (fielderIndex < FieldingModuleHandler.ListOfFielder.Count)
                {
                    fielderId = FieldingModuleHandler.ListOfFielder[fielderIndex].IGPlayer.m_iID;
                }
                

                if (CBowlingModuleHandler.Instance.Bowler.IGPlayer.m_iID == fielderId)
                {
                    // BOWLER IS FIELDING
                    BowlingModuleHandler.m_bBowlerFielding = true;
                    // The nearest list is emptied so that only the substitute fielder remains in
                    // it.
                    a_FieldingAIData.NearestFieldersList.Clear();
                    // Defaults to index 0 if every other fielder is either the chosen one or the
                    // bowler.
                    int fielderIdForSwapping = 0;
                    for (int i = 0; i < FieldingModuleHandler.ListOfFielder.Count; i++)
                    {
                        // The substitute is the lowest index that is neither the chosen fielder
                        // nor the bowler. For FielderID 0 with the bowler at index 1, the result
                        // is index 2.
                        if (i != a_FieldingAIData.FielderID && FieldingModuleHandler.ListOfFielder[i].IGPlayer.m_iID != CBowlingModuleHandler.Instance.Bowler.IGPlayer.m_iID)
                        {
                            fielderIdForSwapping = i;
                            break;
                        }
                    }

                    // The substitute is stored under key 0f as the list's only entry.
                    a_FieldingAIData.NearestFieldersList.Add(0f, fielderIdForSwapping);
                    break;
                }
            }
            // Attempt testing is re-enabled on the bowler whenever the chosen fielder is not the
            // bowler, whether or not the bowler was found in the nearest list.
            BowlingModuleHandler.Bowler.EnableTestingForAttempts();
        }
        return a_FieldingAIData;
    }

    /// <summary>
    /// Returns the fielding handler's current AI data object itself, so changes made by the caller
    /// affect the fielding handler.
    /// </summary>
    internal CFieldingAIData GetFieldingAIData()
    {
        return FieldingModuleHandler.FieldingAIData;
    }

    internal float GetCatchTimeOfAnimation()
    {
        return FieldingModuleHandler.GetCatchTimeOfAnimation();
    }

    internal float GetTransformInRunAnimation()
    {
        return FieldingModuleHandler.GetTransformInRunAnimation();
    }

    /// <summary>
    /// Position of the catch frame for the named fielder animation. CalculateRunScored uses its z
    /// to stretch the boundary distance.
    /// </summary>
    internal Vector3 GetCatchFramePosition(CAnimationEnums.FielderAnimation a_AnimName)
    {
        return FieldingModuleHandler.GetCatchFramePosition(a_AnimName);
    }
    internal int GetCatchFrame(CAnimationEnums.FielderAnimation a_AnimName)
    {
        return FieldingModuleHandler.GetCatchFrame(a_AnimName);
    }

    /// <summary>
    /// Passes the throw distance and run-out flag to the ball handler, which fills in the throw
    /// speed and gravity through the out parameters.
    /// </summary>
    internal void GetProjectileSpeedAndGravity(float distance, bool isRunOutThrow, out float throwSpeed, out float gravity)
    {
        BallModuleHandler.GetProjectileSpeedAndGravity(distance, isRunOutThrow, out throwSpeed, out gravity);
    }

    /// <summary>
    /// Records how long a throw takes to reach the fielder at the non-striker end. The fielding
    /// handler uses the value under the name SetBallThrowTimeToReachNonStrikerEndFielder.
    /// </summary>
    internal void SetBallNonStrikerEndFielderReachTime(float a_Time)
    {
        FieldingModuleHandler.SetBallThrowTimeToReachNonStrikerEndFielder(a_Time);
    }

    internal void SetBallStrikerEndFielderReachTime(float a_Time)
    {
        FieldingModuleHandler.SetBallThrowTimeToReachStrikerEndFielder(a_Time);
    }

    internal void ResetFielderPositions()
    {
        FieldingModuleHandler.ResetFielderPositions();
    }

    internal void StopFieldersLookAtBall()
    {
        FieldingModuleHandler.StopFieldersLookAtBall();
    }

    public void ChangeFieldingPositions()
    {
        FieldingModuleHandler.ChangeFieldingPositions();
    }
    
    public CFieldingState GetPreviousFieldingState()
    {
        return FieldingModuleHandler.GetPreviousFieldingState();
    }
    #endregion

    #region BowlingFunctions
    /// <summary>
    /// Bowling data for the current delivery, created on first access through BowlingData.
    /// SetBouncePosition and SetBowlingData write the bounce position into it.
    /// </summary>
    public CBowlingData m_bowlingData;
    public CBowlingData BowlingData
    {
        get
        {
            if(m_bowlingData == null)
            {
                m_bowlingData = new CBowlingData();
            }
            return m_bowlingData;
        }
    }

   
    public bool overideProbability = false;
    /// <summary>
    /// Bounce position after the random offset from SetBouncePosition. StartBallDelivery tweens the
    /// second marker from m_OriginalPosition to this point.
    /// </summary>
    public Vector3 m_ApproximatePositon;
    /// <summary>
    /// Bounce position as requested, before any random offset.
    /// </summary>
    public Vector3 m_OriginalPosition;

    /// <summary>
    /// Delivery counter advanced by SetBowlingData that wraps back to 0 every sixth call.
    /// </summary>
    int m_BallDeliveryRestriction = 0;
    bool IsAsLoadOnce;
    /// <summary>
    /// Debug sphere marking the calculated trajectory end point, created once by SetBowlingData
    /// when the debug setting is on.
    /// </summary>
    GameObject unwantedGO;
    public Vector3 BallBounce;
    public float swing;


    /// <summary>
    /// Decides, as the ball reaches the bat, whether it can be hit and how, writing the result into
    /// CGameSettings: BallCanBeHit, edge type, shot type and trajectory category, the lucky and
    /// timing feedback, and the m_ShotInline label. A player batting goes through tutorial, cheat,
    /// timing-miss and region checks, and then a weighted random pick. An AI batting uses
    /// probabilities from the batting AI table. Both paths end by refreshing the HUD trajectory
    /// display.
    /// </summary>
    internal void BallInBatZone()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            // If any of the three batting tutorial conditions tests true, the ball is forced to be
            // a clean, edge-free hit.
            if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete))
            {
                // m_ShotInline is a text label describing which branch produced the outcome.
                CGameSettings.m_ShotInline = "Inline";
                CGameSettings.m_eEdgeParam = CGameSettings.EdgeType.NoEdge;
                CGameSettings.BallCanBeHit = true;

            }
            else if (CDebugSettings.Instance.CheatForEdge)
            {
                // Debug cheat: the edge chosen in debug settings replaces the real decision, and
                // CalculateEdgeProbability turns it into a shot type and trajectory.
                CGameSettings.m_ShotInline = "CHEAT ON";
                CGameSettings.m_eEdgeParam = CDebugSettings.Instance.CheatWithBatEdge;
                CalculateEdgeProbability();
                // Set after CalculateEdgeProbability, so the ball can be hit whatever that method
                // decided.
                CGameSettings.BallCanBeHit = true;
            }
            else
            {
                // A timing outside the hit window, with BallCanBeHit still false, counts as a
                // miss. The shot selection feedback then decides whether the miss is reported as
                // unlucky.
                if ((CGameSettings.BallHitRegion == CGameSettings.EBallHitRegion.EarlyMiss || CGameSettings.BallHitRegion == CGameSettings.EBallHitRegion.LateMiss) && CGameSettings.BallCanBeHit == false)
                {
                    // A good or fair shot selection that still missed is reported as unlucky. Any
                    // other feedback shows no luck message.
                    switch(CGameSettings.InlineFeedback)
                    {
                        case CGameSettings.EInlineFeedback.Good_Shot_Selection:
                        case CGameSettings.EInlineFeedback.Fair_Shot_Selection:
                            CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.Unlucky;
                            break;
                        default:
                            CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;
                            break;
                    }
                    // Clearing the missed-probability flag separates this timing miss from the
                    // random miss case further down, which sets it to true.
                    CGameSettings.m_eMissedProbability = false;
                }
                else if (CGameSettings.BallAndShotInSameRegion)
                {
                    // Ball and shot in the same region means a clean inline hit, so the edge type
                    // is forced to NoEdge before the trajectory is mapped.
                    CGameSettings.m_ShotInline = "Inline";
                    CGameSettings.m_eEdgeParam = CGameSettings.EdgeType.NoEdge;
                    CalculateEdgeProbability();
                    CGameSettings.BallCanBeHit = true;
                    
                }
                else
                {
                    // The striker's in-line percentage is the weight for a clean hit, and the rest
                    // is split evenly between edge and miss. With 70, the weights are edge 15,
                    // miss 15 and hit 70, which add up to 100.
                    float strikerInLine = BatsmanModuleHandler.Striker.GetStrikerInLine();
                    double strikerNotIn = (100f - strikerInLine) / 2f;
                    var theBallProbabilityType = new List<KeyValuePair<string, double>>() {
                            new KeyValuePair<string, double>("1", strikerNotIn),
                            new KeyValuePair<string, double>("2", strikerNotIn),
                            new KeyValuePair<string, double>("3", strikerInLine)};


                    // In this player path, the returned key "1" means edge, "2" means miss and "3"
                    // means hit. In the AI path further down, "1" means hit and "3" means edge.
                    string ballIsLineWith = CUtilities.ProbabilityGenerator(theBallProbabilityType);
                    CAnimationEnums.BatsmanAnimation batsmanAnimType = GetStriker().m_currentShotData.m_Animation;
                    // A backfoot leg glance aimed at grid A2 or A3 is marked as a bad shot
                    // selection, which the next check turns into a forced miss.
                    if (batsmanAnimType == CAnimationEnums.BatsmanAnimation.H2_BackfootLegGlance)
                    { 
                        if (GetStriker().GridToHit == "A2" || GetStriker().GridToHit == "A3")
                        {
                            CGameSettings.InlineFeedback = CGameSettings.EInlineFeedback.Bad_Shot_Selection;
                        }
                    }
                  

                    // A bad shot selection overrides the random pick with a miss and blocks the
                    // hit.
                    if (CGameSettings.InlineFeedback == CGameSettings.EInlineFeedback.Bad_Shot_Selection)
                    {
                        CGameSettings.BallCanBeHit = false;
                        ballIsLineWith = "2";
                    }

                    // During the batting tutorial the outcome is forced to a hit. Because this
                    // check runs after the bad-selection override, the tutorial wins even over a
                    // bad shot selection.
                    if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Batting)
                    {
                        ballIsLineWith = "3";
                    }

                    // Edge outcome: the backed-up edge type is restored, a good or fair selection
                    // is flagged as unlucky, and the edge is mapped to an out-edge trajectory
                    // while the ball stays hittable.
                    if (ballIsLineWith == "1") //Edge
                    {
                        // m_eEdgeParamBackup holds the edge type that applies when the random pick
                        // lands on an edge.
                        CGameSettings.m_eEdgeParam = CGameSettings.m_eEdgeParamBackup;                        
                        if (CGameSettings.InlineFeedback == CGameSettings.EInlineFeedback.Good_Shot_Selection || CGameSettings.InlineFeedback == CGameSettings.EInlineFeedback.Fair_Shot_Selection)
                        {
                            CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.Unlucky;
                        }
                        CGameSettings.m_bEdgeHitProbability = true;
                        CalculateEdgeProbability();
                        CGameSettings.BallCanBeHit = true;
                        CGameSettings.m_ShotInline = "Not Inline - Edge Case";
                    }
                    else if (ballIsLineWith == "2")//MissCase
                    {
                        // Miss outcome: timing is reported as Missed, the ball cannot be hit, and
                        // a good or fair selection is flagged as unlucky.
                        CGameSettings.m_ShotInline = "Not Inline - Miss Case";
                        CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;
                        if (CGameSettings.InlineFeedback == CGameSettings.EInlineFeedback.Good_Shot_Selection || CGameSettings.InlineFeedback == CGameSettings.EInlineFeedback.Fair_Shot_Selection)
                        {
                            CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.Unlucky;
                        }
                        // The timing feedback is overwritten so the HUD shows a miss whatever
                        // timing was measured earlier.
                        CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Missed;
                        CGameSettings.BallCanBeHit = false;
                        CGameSettings.m_eMissedProbability = true;

                        // The striker's shot animation weight is forced to exactly 0.5 on a miss.
                        // Values above and below are both pulled to 0.5, and 0.5 is left as it is.
                        CBatsman tempObject = BatsmanModuleHandler.Striker;
                        if (tempObject)
                        {
                            if (tempObject.m_ShotAnimationWeight > 0.5f)
                            {
                                tempObject.m_ShotAnimationWeight = 0.5f;
                            }
                            else if (tempObject.m_ShotAnimationWeight < 0.5f)
                            {
                                tempObject.m_ShotAnimationWeight = 0.5f;
                            }
                        }
                    }
                    else
                    {
                        // Hit outcome: no edge. A poor or bad selection that still connects is
                        // reported as lucky.
                        CGameSettings.m_eEdgeParam = CGameSettings.EdgeType.NoEdge;
                        CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;
                        // Good or fair selections get no luck message on a hit, because the shot
                        // was expected to connect.
                        if (CGameSettings.InlineFeedback == CGameSettings.EInlineFeedback.Bad_Shot_Selection || CGameSettings.InlineFeedback == CGameSettings.EInlineFeedback.Poor_Shot_Selection)
                        {//when shot is not inline and everything is true                            
                            CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.Lucky;
                        }
                        CalculateEdgeProbability();
                        CGameSettings.BallCanBeHit = true;
                        CGameSettings.m_ShotInline = "Not Inline - Hit Case";
                    }
                }
            }
        }
        else
        {
            // AI batting: outcome weights come from the batting AI table row that matches the
            // striker's batting tier and the bowler's bowling tier.
            CGameSettings.m_ShotInline = "AI Batting";
            float fStrikerBattingHit = 0;
            float fStrikerBattingMiss = 0;
            float fStrikerBattingEdge = 0;
            float fStrikerBattingLofted = 0;
            float fStrikerBattingGrounded = 0;
            // If the two tiers are equal, the first row whose batsman type matches is used, and
            // its bowler type is ignored. Otherwise a row must match both. If no row matches, all
            // five weights stay 0.
            for (int iLooper = 0; iLooper < BatsmanModuleHandler.m_BattingAIData.Count; iLooper++)
            {
                if (BatsmanModuleHandler.Striker.IGPlayer.BattingTier == BowlingModuleHandler.Bowler.IGPlayer.BowlingTier)
                {
                    if (BatsmanModuleHandler.Striker.IGPlayer.BattingTier == BatsmanModuleHandler.m_BattingAIData[iLooper].m_eBatsmanType)
                    {
                        fStrikerBattingHit = BatsmanModuleHandler.m_BattingAIData[iLooper].m_ImperfectHit;
                        fStrikerBattingMiss = BatsmanModuleHandler.m_BattingAIData[iLooper].m_Missed;
                        fStrikerBattingEdge = BatsmanModuleHandler.m_BattingAIData[iLooper].m_Edged;
                        fStrikerBattingLofted = BatsmanModuleHandler.m_BattingAIData[iLooper].m_LoftedShot;
                        fStrikerBattingGrounded = BatsmanModuleHandler.m_BattingAIData[iLooper].m_GroundedShot;
                        break;
                    }
                }
                else if ((BatsmanModuleHandler.Striker.IGPlayer.BattingTier == BatsmanModuleHandler.m_BattingAIData[iLooper].m_eBatsmanType) && (BowlingModuleHandler.Bowler.IGPlayer.BowlingTier == BatsmanModuleHandler.m_BattingAIData[iLooper].m_eBowlerType))
                {
                    // The row's weights for imperfect hit, miss, edge, lofted and grounded are
                    // copied, and the search stops at the first match.
                    fStrikerBattingHit = BatsmanModuleHandler.m_BattingAIData[iLooper].m_ImperfectHit;
                    fStrikerBattingMiss = BatsmanModuleHandler.m_BattingAIData[iLooper].m_Missed;
                    fStrikerBattingEdge = BatsmanModuleHandler.m_BattingAIData[iLooper].m_Edged;
                    fStrikerBattingLofted = BatsmanModuleHandler.m_BattingAIData[iLooper].m_LoftedShot;
                    fStrikerBattingGrounded = BatsmanModuleHandler.m_BattingAIData[iLooper].m_GroundedShot;
                    break;
                }
            }

            // AI outcome keys: "1" is an imperfect hit, "2" is a miss and "3" is an edge.
            var theBallProbabilityType = new List<KeyValuePair<string, double>>() {
                    new KeyValuePair<string, double>("1", fStrikerBattingHit),
                    new KeyValuePair<string, double>("2", fStrikerBattingMiss),
                    new KeyValuePair<string, double>("3", fStrikerBattingEdge)};


            string ballIsLineWith = CUtilities.ProbabilityGenerator(theBallProbabilityType);
            // A second, independent weighted pick chooses a lofted ("1") or grounded ("2")
            // trajectory. It is only used when the outcome is a hit.
            var theBallShotProbability = new List<KeyValuePair<string, double>>() {
                    new KeyValuePair<string, double>("1", fStrikerBattingLofted),
                    new KeyValuePair<string, double>("2", fStrikerBattingGrounded)};
            string ballShotTrajectory = CUtilities.ProbabilityGenerator(theBallShotProbability);

            // Unlike the player path, the AI cheat path leaves BallCanBeHit false after mapping
            // the edge, even if CalculateEdgeProbability set it to true.
            if (CDebugSettings.Instance.CheatForEdge)
            {
                CGameSettings.m_ShotInline = "CHEAT ON";
                CGameSettings.m_eEdgeParam = CDebugSettings.Instance.CheatWithBatEdge;
                CalculateEdgeProbability();
                CGameSettings.BallCanBeHit = false;
            }
            else if (ballIsLineWith == "1")
            {
                // A delivery already flagged as a wide cannot be hit, even when the pick was a
                // hit.
                if (CGameSettings.m_GoingToBeWideBall)
                {
                    CGameSettings.BallCanBeHit = false;
                }
                // The trajectory is only set if BallCanBeHit is already true from earlier in this
                // delivery. The per-ball reset leaves it false.
                if (CGameSettings.BallCanBeHit)
                {
                    // Key "1" from the trajectory pick gives an imperfect lofted shot, and any
                    // other key gives an imperfect grounded shot.
                    if (ballShotTrajectory == "1")
                    {
                        CGameSettings.ShotType = CGameSettings.EShotType.Lofted;
                        CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.ImperfectLofted;
                    }
                    else
                    {
                        CGameSettings.ShotType = CGameSettings.EShotType.Grounded;
                        CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.ImperfectGrounded;
                    }
                }
            }
            else if (ballIsLineWith == "2")
            {
                // An AI miss records a MissedShot trajectory so later code can tell it apart from
                // a ball that was never reached.
                CGameSettings.BallCanBeHit = false;
                CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.MissedShot;
            }
            else
            {
                // For an AI edge the hit flag is cleared first. CalculateEdgeProbability then sets
                // it back to true only when a wicket type other than NOT_OUT or UMPIRE_NOT_OUT is
                // already recorded, and maps the edge type.
                CGameSettings.BallCanBeHit = false;

                CalculateEdgeProbability();
            }
        }

        SetShotInline();
        // The HUD page shows the trajectory type chosen above, so this refresh has to come after
        // all the settings are written.
        SetShotTrajectoryType();
    }

    /// <summary>
    /// Flags a delivery as going to be a wide by reading the ball's trajectory point at the
    /// striker's depth and comparing it with fixed sideways limits, the batsman's x and a maximum
    /// height from the bowling handler. The limits are mirrored for left-handed batsmen. The flag
    /// is only ever set here and is cleared by the per-ball reset.
    /// </summary>
    public void CheckIfWideBall()
    {
        // While any of the three batting tutorial conditions tests true, wides are switched off
        // for the ball and the method returns before any geometry is read.
        if(CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete))
        {
            CGameSettings.m_GoingToBeWideBall = false;
            return;
        }
        // Fixed sideways limits. The right-hand test uses the negated left limit, 1.25, and the
        // right limit -0.11. The left-hand test uses -1.25 and 0.11, with 1 as the allowed gap
        // from the batsman.
        float LeftStump = -1.25f;
        float csk = 1f;

        float RightStump = -0.11f;
        float rsk = 0.11f;
        bool isWideBall = false;

        // Batting hand decides which mirrored set of limits applies.
        bool isRightHand = (BatsmanModuleHandler.Striker.IGPlayer.PlayerModelDetail.BattingHand == CPlayerModel.EPlayerHandness.Right) ? true : false;

        Vector3 batsmanPos = GetBatsmanPosition();
        // The stored bowling trajectory is sampled at the batsman's foot z, so the test uses where
        // the ball will pass the batsman rather than where it is now.
        Vector3 ballZeroRef = GetBallPointInTrajectoryForZ(batsmanPos.z).m_position;
        Vector3 ballPosInCurve = BallModuleHandler.Ball.m_transform.position;

        if (isRightHand)
        {
            // && binds tighter than ||, so there are three separate wide conditions. Example for a
            // right-hander standing at x 0: a ball at x 1.5 is wide, because 1.5 > 1.25 and |1.5 -
            // 0| > 1. A ball at x -0.5 is wide, because it is below -0.11 and left of the batsman.
            // A ball higher than the wide height is wide wherever it is.
            if (ballZeroRef.x > -1.0f * LeftStump && Mathf.Abs(ballZeroRef.x - batsmanPos.x) > csk || ballZeroRef.x < RightStump && ballZeroRef.x < batsmanPos.x || ballZeroRef.y > CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.m_BallHeightForWideBall)
            {
                isWideBall = true;
            }
        }
        else
        {
            // Mirror of the right-hand test: beyond -1.25 and more than 1 from the batsman, above
            // 0.11 and to the batsman's right, or too high.
            if (ballZeroRef.x < LeftStump && Mathf.Abs(ballZeroRef.x - batsmanPos.x) > csk || ballZeroRef.x > rsk && ballZeroRef.x > batsmanPos.x || ballZeroRef.y > BowlingModuleHandler.m_BallHeightForWideBall)
            {
                isWideBall = true;
            }
        }
        if (isWideBall)
        {
            // The wide is only recorded while no expected grid position has been set for this
            // ball. The per-ball reset sets it back to an empty string.
            if (CGameSettings.m_ExpectedGridPosition == string.Empty)
            {
                CGameSettings.m_GoingToBeWideBall = true;
            }
        }
    }


    /// <summary>
    /// Refreshes the HUD trajectory text. The as cast gives null when the page is missing or of
    /// another type, and nothing happens in that case.
    /// </summary>
    void SetShotTrajectoryType()
    {
        CInGameScoreHudPage inGameScoreHudPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (inGameScoreHudPage != null)
        {            
            inGameScoreHudPage.SetBatsmanShotTrajectoryType();
        }
    }

    /// <summary>
    /// Refreshes the HUD timing display, again only when the score HUD page is found.
    /// </summary>
    public void SetShotTiming()
    {
        CInGameScoreHudPage inGameScoreHudPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (inGameScoreHudPage != null)
        {
            inGameScoreHudPage.SetShotTiming();
        }
    }

    void SetShotInline()
    {
    }

    /// <summary>
    /// Turns the current edge type into a shot type and trajectory category. The ball becomes
    /// hittable first if a wicket type other than NOT_OUT or UMPIRE_NOT_OUT is already set. NoEdge
    /// and None match no case, so they leave the trajectory unchanged.
    /// </summary>
    void CalculateEdgeProbability()
    {
        if(CGameSettings.WicketType != CGameSettings.EWicketType.NOT_OUT && CGameSettings.WicketType != CGameSettings.EWicketType.UMPIRE_NOT_OUT)
        {
            CGameSettings.BallCanBeHit = true;
        }
        

        switch (CGameSettings.m_eEdgeParam)
        {
            case CGameSettings.EdgeType.UpperOrInsideEdge:
                // Upper-or-inside is settled by an even weighted pick: "1" gives a lofted upper
                // edge, "2" a grounded inside edge.
                var theBallProbabilityType = new List<KeyValuePair<string, double>>() {
                    new KeyValuePair<string, double>("1", 50d),
                    new KeyValuePair<string, double>("2", 50d)};
                string ballIsLineWith = CUtilities.ProbabilityGenerator(theBallProbabilityType);
                if (ballIsLineWith == "1")
                {
                    CGameSettings.ShotType = CGameSettings.EShotType.Lofted;
                    CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.OutUpperEdge;
                }
                else
                {
                    CGameSettings.ShotType = CGameSettings.EShotType.Grounded;
                    CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.OutInsideEdge;
                }
                break;
            case CGameSettings.EdgeType.InsideEdge:
                CGameSettings.ShotType = CGameSettings.EShotType.Grounded;
                CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.OutInsideEdge;
                break;
            case CGameSettings.EdgeType.OutsideEdge:
                CGameSettings.ShotType = CGameSettings.EShotType.Grounded;
                CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.OutOutsideEdge;
                break;
            case CGameSettings.EdgeType.UpperEdge:
                CGameSettings.ShotType = CGameSettings.EShotType.Lofted;
                CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.OutUpperEdge;
                break;
            case CGameSettings.EdgeType.ElevatedMistimedShot:
                CGameSettings.ShotType = CGameSettings.EShotType.Lofted;
                CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.OutMistimedEdge;
                break;
        }
    }

    /// <summary>
    /// Places the bounce point. When the bowling handler overrides ball data, the given point is
    /// used exactly and both marker positions equal it. Otherwise randomValue.x is added to x and
    /// randomValue.y to z: (0.2, 0, 15) with (0.1, -0.3) bounces at (0.3, 0, 14.7), while
    /// m_OriginalPosition keeps (0.2, 0, 15).
    /// </summary>
    internal void SetBouncePosition(Vector3 a_postion, Vector2 randomValue)
    {
        if (BowlingModuleHandler.m_bOverriddingBallData)
        {
            BowlingData.BouncePosition = a_postion;
            m_OriginalPosition = a_postion;
            m_ApproximatePositon = a_postion;
        }
        else
        {
            BowlingData.BouncePosition = new Vector3(a_postion.x + randomValue.x, a_postion.y, a_postion.z + randomValue.y);
            m_OriginalPosition = a_postion;
            m_ApproximatePositon = BowlingData.BouncePosition;
        }
        
    }

    public CBowlingAnimationData GetBowlingAnimationData()
    {
        return BowlingModuleHandler.Bowler.m_BowlingAnimationData;
    }

    #endregion

    #region BallFunctions
    internal CBallModuleHandler GetBallModuleHandler()
    {
        return BallModuleHandler;
    }


    #endregion

   
    #region ScoreCardFunctions
    public List<CFielder> GetFieldersList()
    {
        return FieldingModuleHandler.ListOfFielder;
    }
    

    #endregion
    #region InGameFunctions
    /// <summary>
    /// Replaces the in-game handler's before-reset state object. setBallStateBeforeReset writes
    /// into that object, so it needs one to be set first.
    /// </summary>
    internal void setBeforeResetForNextBall(CBeforeResetForNextBall a_state)
    {
        InGameModuleHandler.BeforeResetForNextBallstate = a_state;
    }

    internal void setBallStateBeforeReset(CBeforeResetForNextBall.eBeforeBallState a_state)
    {
        InGameModuleHandler.BeforeResetForNextBallstate.BallState = a_state;
    }



    internal void InGameChangeStateTo(CInGameState.StateEvents a_StateEvents)
    {
        InGameModuleHandler.ChangeStateTo(a_StateEvents);
    }
    #endregion




    #region BatsmanLogic
    /// <summary>
    /// Currently reloads the default batsman resources unconditionally.
    /// </summary>
    internal void LoadBattingAttributesIfTweaked()
    {
        SetDefaultResourceForBatsman();
    }

    internal float GetStrikerTimingPercentage()
    {
        return BatsmanModuleHandler.GetStrikerTimingPercentage();
    }

    internal void SetDefaultResourceForBatsman()
    {
        BatsmanModuleHandler.SetDefaultResourceForBatsman();
    }

    internal void ChangeBatsmanAttributesOnTiming(float a_DifferenceInTiming)
    {
        BatsmanModuleHandler.ChangeBatsmanAttributesOnTiming(a_DifferenceInTiming);
    }

    /// <summary>
    /// The ball handler is told that a shot was selected before the batsman's grounded flag is set.
    /// </summary>
    internal void SetGroundShot(bool a_isGrounded=true)
    {
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ShotSelected();
        BatsmanModuleHandler.SetGroundShot(a_isGrounded);
    }

    /// <summary>
    /// Returns 0 instead of throwing when no batsman handler is registered, though the failed
    /// lookup still logs an error.
    /// </summary>
    internal float GetStrikerStrength()
    {
        if(BatsmanModuleHandler != null)
        return BatsmanModuleHandler.GetStrikerStrength();
        return 0.0f;
    }

    internal float GetStrikerElevationAngle()
    {
        return BatsmanModuleHandler.GetStrikerElevationAngle();
    }

    internal CBatsmanTimingData GetBatsmanTimingData() 
    {
        return BatsmanModuleHandler.GetBatsmanTimingData();
    }

    internal void OnNonStrikerIdleStateInitialization()
    {
        BatsmanModuleHandler.OnNonStrikerIdleStateInitialization();
    }

    internal void OnNonStrikerNoneStateInitialization()
    {
        BatsmanModuleHandler.OnNonStrikerNoneStateInitialization();
    }

    internal void OnNonStrikerRunAlertStateInitialization()
    {
        BatsmanModuleHandler.OnNonStrikerRunAlertStateInitialization();
    }

    internal void OnNonStrikerRunReadyToRunStateInitialization()
    {
        BatsmanModuleHandler.OnNonStrikerRunReadyToRunStateInitialization();
    }

    internal void OnNonStrikerRunReturnToCreaseStateInitialization()
    {
        BatsmanModuleHandler.OnNonStrikerRunReturnToCreaseStateInitialization();
    }

    internal void OnNonStrikerEntry()
    {
        BatsmanModuleHandler.OnNonStrikerEntry();
    }

    internal void OnBatsmanEntry()
    {
        BatsmanModuleHandler.OnBatsmanEntry();
    }

    internal void OnBatsmanExit()
    {
        BatsmanModuleHandler.OnBatsmanExit();
    }

    internal void OnStrikerNoneStateInitialization()
    {
        BatsmanModuleHandler.OnStrikerNoneStateInitialization();
    }
    
    /// <summary>
    /// Disables the angle arrow and shot buttons when the batting control page exists.
    /// </summary>
    public void DisableBattingControls()
    {
        CUIPage uiPage = CGameFSM.Instance.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.BATTING_CONTROL_PAGE);
        if(uiPage != null)
        {
            (uiPage as CBattingControlPage).DisableAngleSelectionArrowAndShotButtons();
        }

    }

    /// <summary>
    /// Runs when a shot is triggered. Controls are disabled first so a second tap cannot fire
    /// another shot. The shot direction is then set on the ball, taken from the striker for AI and
    /// from the swipe for the player. If the ball is still in its bowling state, the shot is played
    /// and the hit decision is made through the game FSM. Finally the shot is calculated from the
    /// ball's current position and the striker moves to ShotHit.
    /// </summary>
    internal void OnShotTappedForBatting(Vector3 a_vDirectionalSwipe = default(Vector3))
    {
        DisableBattingControls();
        if (!CGameSettings.IsPlayerBatting)
        {
            // The AI striker aims with its own stored shot direction, so the swipe argument is
            // ignored when the player is not batting.
            CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.SetShotDirection(BatsmanModuleHandler.Striker.m_ShotDirection);
        }
        else
        {
            CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.SetShotDirection(a_vDirectionalSwipe);
            // The player's swipe is given to both the ball and the batsman so they agree on the
            // direction.
            BatsmanModuleHandler.SetShotDirection(a_vDirectionalSwipe);
        }
        // The hit decision happens only while the ball is still in its bowling state, so a late
        // tap after the ball has moved on does not rerun it.
        if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.IsBallInBowlingState())
        {
            CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.PlayShot();
            CGameFSM.Instance.BallInBatZone();
        }
        if (CGameSettings.BallCanBeHit && CGameSettings.IsPlayerBatting)
        {
            BatsmanModuleHandler.CalculateAndHitTheShot(CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform.position);
        }
        else
        {
            BatsmanModuleHandler.CalculateAndHitTheShot(CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform.position);
        }
        // The striker's state changes last, after the shot has been calculated from the ball
        // position.
        StrikerChangeStateTo(CStrikerState.StateEvents.ShotHit);
    }


    /// <summary>
    /// Launch velocity that reaches a_endPos moving at a_speed horizontally under
    /// CGameSettings.m_GravityVector. Time t is the horizontal distance divided by the speed. The
    /// vertical speed solves dy = vy·t + ½·g·t², so vy = (dy − ½·g·t²)/t. Example: from (0,1,0) to
    /// (0,1,20) at speed 10 with g.y −9.81 gives t = 2 and a result of (0, 9.81, 10).
    /// </summary>
    internal Vector3 CalculateLaunchVectorForSimulation(Vector3 a_startPos, Vector3 a_endPos, float a_speed)
    {
        Vector3 simulatedProjectileVelocity = Vector3.zero;
        Vector3 vectorToTarget = a_endPos - a_startPos;

        Vector3 vectorToTargetXZ = vectorToTarget;
        // Height is dropped before measuring, so a_speed sets the ground speed rather than the
        // speed along the slant.
        vectorToTargetXZ.y = 0.0f;

        // A zero speed or identical horizontal positions make t infinite or zero, and the
        // components below become non-finite.
        float totalTime = vectorToTargetXZ.magnitude / a_speed;

        // Dividing the full vector by t and then zeroing y gives the horizontal velocity. In the
        // example, (0, 0, 20) / 2 is (0, 0, 10).
        Vector3 vectorXZ = vectorToTarget / totalTime;
        vectorXZ.y = 0.0f;

        float velY = a_endPos.y - a_startPos.y;
        float gravY = (velY - 0.5f * CGameSettings.m_GravityVector.y * totalTime * totalTime) / totalTime;

        simulatedProjectileVelocity = new Vector3(vectorXZ.x, gravY, vectorXZ.z);
        return simulatedProjectileVelocity;
    }

    /// <summary>
    /// Once the batsman is ready, the bowler starts the run-up, the keeper and fielders go to
    /// alert, and the camera follows the bowler only when the in-game camera switch setting is on.
    /// </summary>
    internal void OnBatsmanReadyEvent()
    {
        BowlingModuleHandler.ChangeStateTo(CBowlingState.EStateEvents.BowlingRunupState);
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperAlertState);
        FieldingChangeStateTo(CFieldingState.StateEvents.FielderAlertState);
        if (CCameraSetting.m_SwitchInGameCamera)
        {
            CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraBowlerFollowState);
        }
    }




    public void StrikerChangeStateTo(CStrikerState.StateEvents a_StateEvents)
    {
        BatsmanModuleHandler.StrikerChangeStateTo(a_StateEvents);
    }
    public void NonStrikerChangeStateTo(CNonStrikerState.StateEvents a_StateEvents)
    {
        BatsmanModuleHandler.NonStrikerChangeStateTo(a_StateEvents);
    }
    #endregion
#region GamePlayLogic

    /// <summary>
    /// Tears a match down in a fixed order: HUD page removed, in-game state idle, keeper state
    /// cleared, camera reparented, umpire instance destroyed, then every handler stopped. In-game,
    /// fielding and batsman are stopped through the list by type, and the others through their
    /// singletons.
    /// </summary>
    public void CleanUpAfterMatch()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
        InGameChangeStateTo(CInGameState.StateEvents.Idle);
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.None);
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ReParent();

        CObjectBehaviourSingleton<CUmpireModuleHandler>.Instance.DestroyInstance();

        DestroyModuleHandler(CBaseModuleHandler.EModuleHandler.InGameModule);
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.DoStop();
        DestroyModuleHandler(CBaseModuleHandler.EModuleHandler.FieldingModule);
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.DoStop();
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.DoStop();
        DestroyModuleHandler(CBaseModuleHandler.EModuleHandler.BatsmanModule);
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.DoStop();
        CObjectBehaviourSingleton<CUmpireModuleHandler>.Instance.DoStop();
        CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.DoStop();

        // Commentary variables and the bowling marker are cleared after every handler has stopped.
        CGameFSM.Instance.ResetCommentryVar();
        CGameFSM.Instance.DeleteBowlingMarker();
    }

    /// <summary>
    /// Prepares a fresh game: marks the user as in game, clears per-ball settings and the free-hit
    /// flag, resets both batsmen, picks the camera state, adds the score HUD, enters the batting or
    /// bowling control state, resets the fielders and over data, refreshes the score, zeroes the
    /// bowling speed and puts the fielders in idle.
    /// </summary>
    public void GamePlayStartHandler()
    {
        CGameSettings.IsUserInGame = true;
        CGameSettings.bMatchEnded = false;

        CGameFSM.Instance.SetScreenDimmerOFF(true);
        // Per-ball settings are reset before the batsman state changes and the camera, so those
        // changes read cleared values.
        ResetGameSettingAllVariables();
        StrikerChangeStateTo(CStrikerState.StateEvents.None);
        NonStrikerChangeStateTo(CNonStrikerState.StateEvents.None);
        CGameSettings.m_bIsFreeHit = false;
        // When the player is batting, the camera switch setting chooses between the idle camera
        // and the user batting camera. When the AI is batting, the idle camera is used.
        if (CGameSettings.IsPlayerBatting)
        {
            if (CCameraSetting.m_SwitchInGameCamera)
            {
                CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraIdleState);
            }
            else
            {
                CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraUserBattingState);
            }
        }
        else
        {
            CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraIdleState);
        }

        // The score HUD is added before UpdateScore, which only refreshes the page if
        // GetPageByEnum can find it.
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE, null);
        CheckBattingOrBowling();
        FieldingModuleHandler.ResetFielderPositions();
        CGameFSM.Instance.MatchScoreManager.ResetThisOverData();
        UpdateScore();
        BowlingModuleHandler.m_currentSpeed = 0;
        FieldingChangeStateTo(CFieldingState.StateEvents.FielderIdleState);
    }

    /// <summary>
    /// Brings in the next batsman from the batting side's team data. The player with a_FirstIndex,
    /// or the first still-to-bat player when a_OpponentBatting is true, is marked as having batted,
    /// and their id and name replace whichever batsman is flagged out. The striker is checked
    /// first.
    /// </summary>
    internal void AssignStrikerAndNonStriker(int a_FirstIndex, int a_SecondIndex,bool a_OpponentBatting = false)
    {

        // The batting side's data: the user's when the player is batting, otherwise the
        // opponent's.
        CMatchDataVO data = null;
        if (CGameSettings.IsPlayerBatting) { data = CGameFSM.Instance.MatchScoreManager.m_UserMatchData; }
        else { data = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData; }

        // For the opponent, the caller's index is replaced by the first player still to bat. If
        // nobody is left, a_FirstIndex stays as passed.
        if (a_OpponentBatting)
        {
            for (int i = 0; i < data.m_TeamData.Count; i++)
            {
                if (data.m_TeamData[i].m_bStillToBat == true)
                {
                    a_FirstIndex = i;
                    break;
                }
            }
        }

        // The player is marked as batted even if neither batsman turns out to be flagged out
        // below.
        data.m_TeamData[a_FirstIndex].m_bStillToBat = false;
        int l_playerID = data.m_TeamData[a_FirstIndex].ModelPlayer.m_iID;
        string l_strPlayerName = data.m_TeamData[a_FirstIndex].ModelPlayer.m_strPlayerName;


        // Only one batsman is replaced per call. If both are flagged out, the non-striker is left
        // for a later call.
        if (GetStriker().m_IsBatsmanOut == true)
        {
            BatsmanModuleHandler.Striker.IGPlayer.m_iID = l_playerID;
            BatsmanModuleHandler.Striker.IGPlayer.m_strPlayerName = l_strPlayerName;
            BatsmanModuleHandler.Striker.name = l_strPlayerName;
            data.m_CurrentStrikerId = BatsmanModuleHandler.Striker.IGPlayer.m_iID;
            // Compares references to tell whether this is the user's team, and passes that to
            // SetBatsmanData.
            if (data == CGameFSM.Instance.MatchScoreManager.m_UserMatchData)
            {
                data.SetBatsmanData(BatsmanModuleHandler.Striker, true);
            }
            else
            {
                data.SetBatsmanData(BatsmanModuleHandler.Striker, false);
            }
            // The striker gets the controller and avatar with true and the non-striker below with
            // false, which matches the striker and non-striker roles.
            BatsmanModuleHandler.Striker.AssignControllerAndAvatar(true);
        }
        else if (GetNonStriker().m_IsBatsmanOut == true)
        {
            BatsmanModuleHandler.NonStriker.IGPlayer.m_iID = l_playerID;
            BatsmanModuleHandler.NonStriker.IGPlayer.m_strPlayerName = l_strPlayerName;
            BatsmanModuleHandler.NonStriker.name = l_strPlayerName;
            data.m_CurrentNonStrikerId = BatsmanModuleHandler.NonStriker.IGPlayer.m_iID;
            data.SetBatsmanData(BatsmanModuleHandler.NonStriker);
            BatsmanModuleHandler.NonStriker.AssignControllerAndAvatar(false);
        }
    }

    /// <summary>
    /// Fills player ids and names from the two team lists with a fixed slot layout. Batting team
    /// slots 0 and 1 go to striker and non-striker. Bowling team slot 0 goes to the bowler, slot 1
    /// to the wicket keeper, and slots from 2 upward to the fielders in list order.
    /// </summary>
    public void AssignGameCharacterInformation()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            BatsmanModuleHandler.Striker.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[0].ModelPlayer.m_iID;
            BatsmanModuleHandler.Striker.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[0].ModelPlayer.m_strPlayerName;

            BatsmanModuleHandler.NonStriker.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[1].ModelPlayer.m_iID;
            BatsmanModuleHandler.NonStriker.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[1].ModelPlayer.m_strPlayerName;


            BowlingModuleHandler.Bowler.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[0].ModelPlayer.m_iID;
            BowlingModuleHandler.Bowler.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[0].ModelPlayer.m_strPlayerName;

            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[1].ModelPlayer.m_iID;
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[1].ModelPlayer.m_strPlayerName;

            // Fielders start at slot 2, so with 9 fielders the bowling team needs at least 11
            // entries, using slots 2 to 10. Fewer entries throw ArgumentOutOfRangeException.
            int index = 2;
            foreach (CFielder fielder in FieldingModuleHandler.ListOfFielder)
            {
                fielder.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[index].ModelPlayer.m_iID;
                fielder.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[index].ModelPlayer.m_strPlayerName;
                index++;
            }
        }
        else
        {
            BatsmanModuleHandler.Striker.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[0].ModelPlayer.m_iID;
            BatsmanModuleHandler.Striker.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[0].ModelPlayer.m_strPlayerName;

            BatsmanModuleHandler.NonStriker.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[1].ModelPlayer.m_iID;
            BatsmanModuleHandler.NonStriker.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData[1].ModelPlayer.m_strPlayerName;

            BowlingModuleHandler.Bowler.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[0].ModelPlayer.m_iID;
            BowlingModuleHandler.Bowler.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[0].ModelPlayer.m_strPlayerName;

            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[1].ModelPlayer.m_iID;
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[1].ModelPlayer.m_strPlayerName;

            int index = 2;
            foreach (CFielder fielder in FieldingModuleHandler.ListOfFielder)
            {
                fielder.IGPlayer.m_iID = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[index].ModelPlayer.m_iID;
                fielder.IGPlayer.m_strPlayerName = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[index].ModelPlayer.m_strPlayerName;
                index++;
            }
        }
    }



    /// <summary>
    /// Resets the fielder positions, then chooses the next in-game state from who is batting and
    /// whether an over has just ended. OverComplete is cleared when it is used, so the over-end
    /// state is shown once.
    /// </summary>
    public void CheckBattingOrBowling()
    {
        ResetFielderPositions();
        if (CGameSettings.IsPlayerBatting)
        {
            // A player batting sees the over-complete indicator at an over break and the batting
            // controls otherwise.
            if (CGameSettings.OverComplete == true)
            {
                CGameSettings.OverComplete = false;
                InGameChangeStateTo(CInGameState.StateEvents.OverCompleteIndicator);
            }
            else
            {
                InGameChangeStateTo(CInGameState.StateEvents.BattingControlState);
            }
        }
        else
        {
            // When the AI is batting, an over break opens bowling selection so the player can pick
            // the next bowler, and otherwise the bowling controls are shown.
            if (CGameSettings.OverComplete == true)
            {
                CGameSettings.OverComplete = false;
                InGameChangeStateTo(CInGameState.StateEvents.BowlingSelectionState);
                
            }
            else
            {
                InGameChangeStateTo(CInGameState.StateEvents.BowlingControlState);
            }
        }
    }

    /// <summary>
    /// Plays run commentary for 1, 2 or 3 runs only, cancels any pending non-striker stumping
    /// invokes, closes the running controls, and moves the in-game state to BeforeResetForNextBall,
    /// either at once or 0.4 seconds later when a_StartCoroutine is true.
    /// </summary>
    public void SetGameReadyForReset(bool a_StartCoroutine = false)
    {
        if (CGameSettings.ScoreScored == 1)
        {
            CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.onerun);
        }
        else if (CGameSettings.ScoreScored == 2)
        {
            CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.tworun);
        }
        else if (CGameSettings.ScoreScored == 3)
        {
            CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.treerun);
        }
        // Pending stumping invokes are cancelled before the reset so a late one cannot change the
        // stumps during the next ball.
        FieldingModuleHandler.CancelNonStrikerStumpingInvokes();
        CGameFSM.Instance.UnLoadRunningControlPage();
        if (a_StartCoroutine)
        {
            StartCoroutine(DelayResetOfBallBy(0.4f));
        }
        else
        {
            DebugUtils.Log("->Called from SetGameReadyForReset 99999999999999", 8, DebugCategory.ALL);

            InGameChangeStateTo(CInGameState.StateEvents.BeforeResetForNextBall);
        }
    }

    /// <summary>
    /// Delays the before-reset state change by the given seconds.
    /// </summary>
    IEnumerator DelayResetOfBallBy(float a_Time)
    {
        yield return new WaitForSeconds(a_Time);

        DebugUtils.Log("***Called from DelayResetOfBallBy 99999999999999", 8, DebugCategory.ALL);
        InGameChangeStateTo(CInGameState.StateEvents.BeforeResetForNextBall);
    }

    /// <summary>
    /// Full between-ball reset. The order matters: the bowler and keeper are taken out of the
    /// fielder list and the ball record is stored before MoveToNextBallLogic. MoveToNextBallLogic
    /// reads WicketType and ScoreScored to swap batsmen and decide the next state.
    /// ResetGameSettingAllVariables comes last because it sets those values, and m_EBallType, back
    /// to their defaults.
    /// </summary>
    internal void ResetGamePlayBall()
    {
        // The counters are reset only when a keeper object exists, because the keeper can be
        // absent.
        if(CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper != null)
        {
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.ResetCounters();
        }
        // This undoes StartBallDelivery, which adds the bowler to the fielding list for every
        // delivery.
        RemoveBowlerFromFielderList();
        RemoveWicketKeeperFromFielderList();

        // A dead ball is not recorded as a delivery in the match score data. This has to run
        // before ResetGameSettingAllVariables sets the ball type back to normal.
        if (CGameSettings.m_EBallType != CGameSettings.EBallType.DEAD_BALL)
        {
            CGameFSM.Instance.MatchScoreManager.SetCurrentBallData();
        }
        GetStriker().DisableAllColliders();
        CGameFSM.Instance.UnLoadRunningControlPage();
        BowlingModuleHandler.ChangeStateTo(CBowlingState.EStateEvents.BowlingIdleState);
        BallModuleHandler.ChangeStateTo(CBallState.StateEvents.Idle);
        StopFieldersLookAtBall();
        ResetFielderPositions();
        FieldingChangeStateTo(CFieldingState.StateEvents.FielderIdleState);
        CStumpsModuleHandler.Instance.ResetStumps();

        // The striker's animator speed is set back to 1 in case the previous ball changed it.
        BatsmanModuleHandler.Striker.SetAnimatorSpeed(1);

        MoveToNextBallLogic();

        // Batsman states and resources are reset only when nobody is out. On a wicket, they stay
        // as MoveToNextBallLogic set them for the exit flow.
        if ((CGameSettings.WicketType == CGameSettings.EWicketType.NOT_OUT) || CGameSettings.WicketType == CGameSettings.EWicketType.UMPIRE_NOT_OUT)
        {
            StrikerChangeStateTo(CStrikerState.StateEvents.None);
            NonStrikerChangeStateTo(CNonStrikerState.StateEvents.None);
            SetDefaultResourceForBatsman();
        }
        ResetFielderPositions();
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperIdleState);
        // Setting the keeper's move target to its current position stops any leftover movement
        // from the previous ball.
        if (CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper != null && CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform != null)
        {
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_vPositionToMove = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform.position;
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.m_AnimationTargetSpeed = 1.0f;
        }

        CObjectBehaviourSingleton<CUmpireModuleHandler>.Instance.ResetUmpirePosition();

        // The AI fielding-change test runs only when the player is batting outside Nets mode.
        if (CGameSettings.IsPlayerBatting && CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Nets)
        {
            BowlingModuleHandler.TestFieldingChangeForAI(false);
        }

        BowlingModuleHandler.m_currentSpeed = 0;
        ResetGameSettingAllVariables();

        CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.ResetStumps();
    }

    /// <summary>
    /// Sets every per-ball CGameSettings value back to its default: flags false, counters 0,
    /// feedback and edge types None, wicket types NOT_OUT, ball type normal, and fielder id -1.
    /// OverComplete, the free-hit flag and the queued-run flag are not touched here.
    /// </summary>
    private void ResetGameSettingAllVariables()
    {
        CGameSettings.m_bShotAnimationPlayed = false;
        CGameSettings.m_bNonStrikerARunCompleted = false;
        CGameSettings.m_bStrikerARunCompleted = false;
        CGameSettings.m_bBallBodyHit = false;
        CGameSettings.m_bEdgeHitProbability = false;
        CGameSettings.m_eMissedProbability = false;

        CGameSettings.m_BatsmanAnimationTargetSpeed = 1.0f;
        CGameSettings.m_WicketkeeperAnimationTargetSpeed = 1.0f;

        CGameSettings.m_bBoundaryHit = false;
        CGameSettings.m_EMajorShot = CGameSettings.EMajorShot.None;
        CGameSettings.IsBallFielded = false;
        CGameSettings.BallCanBeHit = false;
        CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.None;
        CGameSettings.InlineFeedback = CGameSettings.EInlineFeedback.None;
        CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;
        CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.None;
        // An empty expected grid position is what lets CheckIfWideBall record a wide on the next
        // ball.
        CGameSettings.m_ExpectedGridPosition = string.Empty;
        CGameSettings.IsFirstBounce = false;
        CGameSettings.m_bBatsmanRunningStarted = false;
        CGameSettings.m_bOnWKStumped = false;
        CGameSettings.m_bStrikerConsecutiveRun = false;
        CGameSettings.m_bNonStrikerConsecutiveRun = false;
        CGameSettings.m_bCancelTheRunNow = false;
        CGameSettings.m_bBallHit = false;
        CGameSettings.BallAndShotInSameRegion = false;
        CGameSettings.m_BattingAIRuns = 0;
        CGameSettings.m_EMajorShot = CGameSettings.EMajorShot.None;
        CGameSettings.m_eEdgeParam = CGameSettings.EdgeType.None;
        CGameSettings.ShotTrajectoryCategory = CGameSettings.EBattingShotTrajectoryCategory.None;
        CGameSettings.m_eThrowAt = CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand;
        CGameSettings.m_IsFielderAvailableAtNonStrikerEndForStumping = false;
        CGameSettings.m_IsFielderAvailableAtStrikerEndForStumping = false;
        CGameSettings.m_EBallType = CGameSettings.EBallType.NORMAL_BALL;

        CGameSettings.m_iStrikerScoreForRunning = 0;
        CGameSettings.m_iNonStrikerScoreForRunning = 0;
        CGameSettings.m_bBatsmanCrossOverDone = false;
        // NOT_OUT is the value that lets ResetGamePlayBall reset the batsmen and makes
        // CalculateEdgeProbability leave BallCanBeHit alone.
        CGameSettings.WicketType = CGameSettings.EWicketType.NOT_OUT;
        CGameSettings.TempWicketType = CGameSettings.EWicketType.NOT_OUT;
        CGameSettings.CurrentFielderId = -1;
        CGameSettings.m_eWKSideMovement = CGameSettings.EWicketkeeperMovement.DoNotMove;
        CGameSettings.ScoreScored = 0;
        CGameSettings.m_bWicketkeeperMissTheBall = false;
        CGameSettings.m_GoingToBeWideBall = false;
        CGameSettings.m_CancelRunCounter = 0;
    }

    /// <summary>
    /// Takes the bowler out of the fielding list only if it was flagged as fielding, then clears
    /// the flag, so a second call does nothing.
    /// </summary>
    private void RemoveBowlerFromFielderList()
    {
        if (BowlingModuleHandler.m_bBowlerFielding)
        {
            CBowler bowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
            if (bowler != null)
            {
                FieldingModuleHandler.RemoveBowlerFromList(bowler.IGPlayer.m_iID);
            }
            BowlingModuleHandler.m_bBowlerFielding = false;
        }
    }

    internal void AddWicketKeeperToFieldingList()
    {
        FieldingModuleHandler.AddWicketKeeperToFieldingList();
    }

    /// <summary>
    /// Unlike the bowler version, the keeper's fielding flag is cleared even when no keeper object
    /// exists.
    /// </summary>
    public void RemoveWicketKeeperFromFielderList()
    {
        CWicketKeeper wicketKeeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper;
        if (wicketKeeper != null)
        {
            FieldingModuleHandler.RemoveWicketKeeperFromList(wicketKeeper.IGPlayer.m_iID);
        }
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_bWicketKeeperFielding = false;
    }

    /// <summary>
    /// Refreshes the score HUD when the page is present. It does nothing after the page has been
    /// removed.
    /// </summary>
    public void UpdateScore()
    {
        CInGameScoreHudPage inGameScoreHudPage = CGameFSM.Instance.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (inGameScoreHudPage != null)
        {
            inGameScoreHudPage.UpdateInGameScoreHUD();
        }
    }
    private void ResetScore()
    {
        CInGameScoreHudPage inGameScoreHudPage = CGameFSM.Instance.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (inGameScoreHudPage != null)
        {
            inGameScoreHudPage.ResetInGameScoreHUD();
        }
    }

    public void ResetHUDForThisOverOnly()
    {
        CInGameScoreHudPage inGameScoreHudPage = CGameFSM.Instance.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (inGameScoreHudPage != null)
        {
            inGameScoreHudPage.ResetHUDForThisOverOnly();
        }
    }

    /// <summary>
    /// Puts the umpire in alert and sets the camera for the umpire, then switches the camera to the
    /// same batting-side state that GamePlayStartHandler uses. That final switch replaces the
    /// umpire camera state.
    /// </summary>
    public void CameraStateCheck()
    {
        CObjectBehaviourSingleton<CUmpireModuleHandler>.Instance.ChangeState(CUmpireState.StateEvents.Alert, null);
        CCameraModuleHandler.Instance.SetCameraForUmpire();


        if (CGameSettings.IsPlayerBatting)
        {
            if (CCameraSetting.m_SwitchInGameCamera)
            {
                CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraIdleState);
            }
            else
            {
                CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraUserBattingState);
            }
        }
        else
        {
            CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraIdleState);
        }
    }

    /// <summary>
    /// Marks a four or six as a major shot only when the boundary flag is set, so four runs from
    /// running leave the major shot as None. Then it starts the reset at once.
    /// </summary>
    public void CheckScoreHUDAndShowUmpire()
    {
        if (CGameSettings.ScoreScored == 4)
        {
            if (CGameSettings.m_bBoundaryHit)
            {
                CGameSettings.m_EMajorShot = CGameSettings.EMajorShot.FourHit;
            }
        }
        else if (CGameSettings.ScoreScored == 6)
        {
            if (CGameSettings.m_bBoundaryHit)
            {
                CGameSettings.m_EMajorShot = CGameSettings.EMajorShot.SixHit;
            }
        }
        DebugUtils.Log("----------------4", 8, DebugCategory.ALL);
        SetGameReadyForReset();
    }

    /// <summary>
    /// Decides what follows a ball. Overridden ball data and Nets mode skip scoring and go straight
    /// to the next ball. Otherwise the batsmen are swapped for runs, and the checks run in priority
    /// order: innings end, match end, over end with a possible batsman exit, wicket, and otherwise
    /// the next ball. The score HUD is refreshed at the end unless the match ended early.
    /// </summary>
    public void MoveToNextBallLogic()
    {
        // In online multiplayer, the latest data is fetched when the opponent has bowled two balls
        // fewer than the game length, for example at ball 10 of 12.
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer && CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_BallsBowled == CGameSettings.MaxBallToLoopAGame - 2 && Singleton<NetworkManager>.Instance.IsOnline)
        {
            CMultiplayerPage.Instance.CheckFroLatestData();
        }
        // Practice flows never end an innings or match. They reset the score and return to the
        // controls.
        bool l_bTestMovingToNextOver = (CBowlingModuleHandler.Instance.m_bOverriddingBallData || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets);
        if (l_bTestMovingToNextOver)
        {
            CheckBattingOrBowling();
            CGameSettings.ScoreScored = 0;
            CameraStateCheck();
            return;
        }


        // Despite its name, this becomes true whenever the second-innings chase finishes: the
        // score strictly above the target, wickets at the maximum, or balls past
        // MaxBallToLoopAGame − 1. With a 12-ball game, 12 balls bowled satisfies 12 > 11.
        bool battingTeamWon = ((MatchScoreManager.GetTotalScore() > MatchScoreManager.GetTargetScore() || MatchScoreManager.GetTotalWickets() >= CGameSettings.m_MaxWickets || MatchScoreManager.GetTotalBalls() > CGameSettings.MaxBallToLoopAGame-1) && (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning));
        // The first innings ends when the balls run out or the wicket limit is reached, using the
        // same ball test as above.
        bool InningEnded = ((MatchScoreManager.GetTotalBalls() > CGameSettings.MaxBallToLoopAGame-1 || MatchScoreManager.GetTotalWickets() >= CGameSettings.m_MaxWickets) && (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning));
        
        // The swap for runs comes before the end-of-over swap, so both can apply together. A
        // single off the last ball of an over swaps twice, and the same batsman faces the next
        // ball.
        SwapBatsmanLogic();

        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
        {
            // In OnlyBatting and Multiplayer modes there is one innings, so the end condition is
            // checked whatever the current innings value, and meeting it ends the match at once.
            battingTeamWon = (MatchScoreManager.GetTotalScore() > MatchScoreManager.GetTargetScore() || MatchScoreManager.GetTotalWickets() >= CGameSettings.m_MaxWickets || MatchScoreManager.GetTotalBalls() > CGameSettings.MaxBallToLoopAGame-1);
            if (battingTeamWon==true)
            {
                // InningEnded is cleared so the innings branch below cannot also run, even though
                // the method returns straight after this block.
                InningEnded = false;
                CGameSettings.bMatchEnded = true;
                ResetScore();
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.SKIP);
                InGameChangeStateTo(CInGameState.StateEvents.ResultState);
                MatchScoreManager.ResetThisOverData();
                GameEndCalled();
                // The partnership list is cleared after the end-of-game steps, and the method
                // returns before UpdateScore.
                MatchScoreManager.m_lstOfPartnership.Clear();
                return;
            }
        }

        // An innings end outranks a match end and an over end. The HUD is removed, the score state
        // is entered and InningEndCalled stops the handlers.
        if (InningEnded)
        {
            ResetScore();
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
            InGameChangeStateTo(CInGameState.StateEvents.ScoreState);
            MatchScoreManager.ResetThisOverData();
            InningEndCalled();
        }
        else if (battingTeamWon)
        {
            CGameSettings.bMatchEnded = true;
            ResetScore();
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
            InGameChangeStateTo(CInGameState.StateEvents.ResultState);
            MatchScoreManager.ResetThisOverData();
            GameEndCalled();
            MatchScoreManager.m_lstOfPartnership.Clear();
        }
        else if (CGameSettings.OverComplete)
        {
            // Over end: the HUD's this-over display is reset and the batsmen swap ends before the
            // next state is chosen.
            ResetHUDForThisOverOnly();
            BatsmanModuleHandler.SwapBatsmans();
            if (CGameSettings.IsPlayerBatting == false)
            {
                // For AI batting, a wicket on the last ball of the over goes to the batsman exit
                // first and OverComplete stays true. CheckBattingOrBowling later turns that into
                // bowling selection.
                if (MatchScoreManager.ISWicketOnLastBall())
                {
                    InGameChangeStateTo(CInGameState.StateEvents.BatsmanExit);
                }
                else
                {
                    InGameChangeStateTo(CInGameState.StateEvents.BowlingSelectionState);
                    CGameSettings.OverComplete = false;
                }
            }
            else
            {
                // When the player is batting, the AI picks a new bowler and returns it to idle
                // before the indicator or the batsman exit.
                BowlingModuleHandler.SetNewAIBowler();
                BowlingModuleHandler.ChangeStateTo(CBowlingState.EStateEvents.BowlingIdleState);
                if (MatchScoreManager.ISWicketOnLastBall())
                {
                    // A wicket on the over's last ball sets the batting order selection to
                    // fall-of-wicket before the exit state. OverComplete stays true for
                    // CheckBattingOrBowling to use afterwards.
                    CGameSettings.m_BattingOrderSelection = CGameSettings.EOrderSelectionLocation.FALL_OF_WICKET;
                    InGameChangeStateTo(CInGameState.StateEvents.BatsmanExit);
                }
                else
                {
                    InGameChangeStateTo(CInGameState.StateEvents.OverCompleteIndicator);
                    CameraStateCheck();
                    CGameSettings.OverComplete = false;
                }
            }
            Debug.Log("Over Complete");
            // This-over data is cleared after the state change, whichever side is batting.
            CGameFSM.Instance.MatchScoreManager.ResetThisOverData();

            CAdsManager.m_Instance.OverComplete();
        }
        else if (MatchScoreManager.ISWicketOnLastBall())
        {
            // A mid-over wicket goes to the batsman exit, and CheckBattingOrBowling is not called
            // here.
            InGameChangeStateTo(CInGameState.StateEvents.BatsmanExit);
        }
        else
        {
            // Ordinary next ball: controls for the batting side and the camera state check.
            CheckBattingOrBowling();
            CameraStateCheck();
        }
        UpdateScore();
    }

    /// <summary>
    /// Swaps striker and non-striker to match the runs taken. On a catch it uses the provisional
    /// runs and whether the batsmen crossed. On a run-out it uses ScoreScored and the crossover.
    /// Otherwise an odd ScoreScored swaps, so 3 runs swap and 4 do not. The provisional run count
    /// is cleared on every call.
    /// </summary>
    private void SwapBatsmanLogic()
    {
        switch( CGameSettings.WicketType)
        {
            case CGameSettings.EWicketType.CATCH:
                // Catch: if the batsmen crossed, an even provisional count swaps them. If they did
                // not cross, an odd count swaps them. With a crossover and 0 provisional runs,
                // they swap.
                if (CGameSettings.m_bBatsmanCrossOverDone)
                {
                    if (BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
                    {
                        BatsmanModuleHandler.SwapBatsmans();
                    }
                }
                else
                {
                    if (BatsmanModuleHandler.m_ProvisionalRuns % 2 == 1)
                    {
                        BatsmanModuleHandler.SwapBatsmans();
                    }
                }
                break;
            case CGameSettings.EWicketType.RUNOUT:
                // Run-out: an even score swaps only after a crossover, and an odd score swaps only
                // without one. A single with no crossover therefore swaps. A negative score gives
                // a remainder of −1, which matches neither branch, so no swap happens.
                if (CGameSettings.ScoreScored % 2 == 0)
                {
                    if (CGameSettings.m_bBatsmanCrossOverDone)
                    {
                        BatsmanModuleHandler.SwapBatsmans();
                    }
                }
                else if (CGameSettings.ScoreScored % 2 == 1)
                {
                    if (!CGameSettings.m_bBatsmanCrossOverDone)
                    {
                        BatsmanModuleHandler.SwapBatsmans();
                    }
                }
                break;
            default:
                if (CGameSettings.ScoreScored % 2 == 1)
                {
                    BatsmanModuleHandler.SwapBatsmans();
                }
                break;
        }

        BatsmanModuleHandler.m_ProvisionalRuns = 0;
    } 

    /// <summary>
    /// Clears the over flag and the per-ball settings, then asks the game FSM to show the score
    /// card.
    /// </summary>
    private void GameEndCalled()
    {
        CGameSettings.OverComplete = false;
        ResetGameSettingAllVariables();

        Debug.Log("Match Complete");
        CGameFSM.Instance.OnScoreCardShow();
    }

    /// <summary>
    /// Ends an innings: objectives get the innings-end event outside Nets and QuickMatch, objective
    /// values are reset in every mode, the score card is shown, avatars are destroyed and the
    /// bowling, fielding, keeper and batsman handlers are stopped. Team strength then goes back to
    /// its value before the boost.
    /// </summary>
    private void InningEndCalled()
    {
        if (CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Nets && CGameFSM.Instance.CurrentGameMode!=CGameFSM.EGameMode.QuickMatch)
        {
        CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.InningEnd, null);
        }
        CAchievementAndObjectiveManager.Instance.ResetValuesAfterInningEnd();
        CGameSettings.OverComplete = false;
        ResetGameSettingAllVariables();

        Debug.Log("Inning Complete");
        CGameFSM.Instance.OnScoreCardShow();
        DestroyAllAvatar();

        BowlingModuleHandler.DoStop();
        FieldingModuleHandler.DoStop();
        CWicketKeeperModuleHandler.Instance.DoStop();
        BatsmanModuleHandler.DoStop();

        CGameFSM.Instance.MatchScoreManager.ResetAfterInningData();
        // The chained assignment writes the pre-boost strength into both m_MyTeamStrength and
        // totalTeamStrength.
        CGameSettings.m_MyTeamStrength = CGameSettings.totalTeamStrength = CGameSettings.m_MyTeamStrengthBeforeBoost;
        CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters(CTeamStrengthManager.teamStrengthManager.getMyteamStrength(), 0);
    }

    public void ChangeBowlerSide()
    {
    }
    /// <summary>
    /// Releases the ball. The second marker is shown at the requested bounce and tweened toward the
    /// offset bounce. The ball is reparented, and its start position and release time are recorded.
    /// It then switches to its projectile state, the striker's colliders are turned on, and the
    /// bowler joins the fielding list and is flagged as fielding.
    /// </summary>
    public void StartBallDelivery()
    {
        if (CGameFSM.Instance.GetSecondMarkerObject() != null)
        {
            Transform child = CGameFSM.Instance.GetSecondMarkerObject().gameObject.transform;
            if (child != null)
            {
                Instance.SetEnableSecondMarker(true);
                // The marker starts at m_OriginalPosition. The coroutine below moves it to
                // m_ApproximatePositon, both of which were set by SetBouncePosition.
                child.position = m_OriginalPosition;
                Instance.SetSecondMarkerSize( 0.5f );
                StartCoroutine(CGameFSM.Instance.GetSecondMarkerObject().TweenPositionOriginalToApproximatePosition(m_OriginalPosition, m_ApproximatePositon));
            }
        }

        if (CDebugSettings.Instance.isBallTrailVisibleWhileBowling == true)
        {
            CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallTrailWhileBowling(true);
        }

        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Reparent();

        // Start position and release time are read after Reparent, so they describe the ball as it
        // leaves the bowler.
        CGameSettings.m_vBallStartPos = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform.position;
        CGameSettings.m_TimeBallDetachedFromBowlerHand = Time.timeSinceLevelLoad;

        BallModuleHandler.ChangeStateTo(CBallState.StateEvents.BowlingProjectile);

        GetStriker().EnableAllColliders();

        // The bowler is added here for every delivery, and RemoveBowlerFromFielderList in
        // ResetGamePlayBall takes it out again using the flag set two lines below.
        FieldingModuleHandler.AddBowlerToFieldingList(BowlingModuleHandler.Bowler);
        BowlingModuleHandler.Bowler.EnableAllAttemptTriggers();
        BowlingModuleHandler.m_bBowlerFielding = true;
        BowlingModuleHandler.ChangeStateTo(CBowlingState.EStateEvents.BowlingNone);
    }

    internal void SetBowlerSide()
    {
        BowlingModuleHandler.SetBowlerSide(BowlingData.bowlingSide);
    }

    /// <summary>
    /// Point beyond a_endPos along the horizontal direction from start to end, |a_distance| further
    /// on. From (0,0,0) to (0,0,10) with distance −2, the result is (0,0,12). If start and end
    /// share x and z, Unity normalizes the zero vector to zero and a_endPos is returned.
    /// </summary>
    private Vector3 GetPositionByDirectionAndDistance(Vector3 a_startPos, Vector3 a_endPos, float a_distance)
    {
        Vector3 distPos = Vector3.zero;
        Vector3 vectorToTarget = a_endPos - a_startPos;
        vectorToTarget.y = 0.0f;
        vectorToTarget.Normalize();
        
        distPos = a_endPos + vectorToTarget * Mathf.Abs(a_distance);
        return distPos;
    }

    /// <summary>
    /// Set the bowling data
    /// </summary>
    public void SetBowlingData()
    {
        // With a placed bounce object, the bounce comes from that object's position, the speed is
        // fixed at 80 and the spin angle is the maximum deviation. The first marker is shown
        // there, and the second marker is reset to its original position.
        if (BowlingModuleHandler.m_UseBallBounceObject && BowlingModuleHandler.m_BallBounceObject != null)
        {
            BowlingData.BouncePosition = BowlingModuleHandler.m_BallBounceObject.transform.position;
            BowlingData.BowlingAttributes.Speed = 80.0f;
            BowlingData.SpinAngle = BowlingModuleHandler.m_maxDeviation;     

            CMarkerAdjustment markerObj = CGameFSM.Instance.GetMarkerObject();
            if (markerObj != null)
            {
                markerObj.SetMarkerPosition(BowlingData.BouncePosition, new Vector3(0, 0, 0));
                markerObj.SetMarKerMeshRendererActive(true);

                if (CGameFSM.Instance.GetSecondMarkerObject() != null)
                {
                    Transform child = CGameFSM.Instance.GetSecondMarkerObject().gameObject.transform;
                    if (child != null)
                    {
                        Instance.SetSecondMarkerSize(0.5f);
                        child.position = m_OriginalPosition;

                        // Enabling and then disabling has the effect of hiding the second marker
                        // when the player bats. SetEnableSecondMarker also hides it in that case
                        // on its own.
                        Instance.SetEnableSecondMarker(true);
                        if (CGameSettings.IsPlayerBatting)
                        {
                            Instance.SetEnableSecondMarker(false);
                        }
                    }
                }
            }
        }

        // When the player is batting, the AI bowler generates its own delivery data after any
        // bounce-object values above are set.
        if (CGameSettings.IsPlayerBatting)
        {
            BowlingModuleHandler.SetupAIBowlingData();
        }

        if (CDebugSettings.Instance.showBowlingTranjectoryEndPoint)
        {
            // The debug sphere is created once and moved to the trajectory end point on each later
            // call.
            if (unwantedGO == null)
            {
                unwantedGO = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                unwantedGO.name = "_CalculatedEndPoint";
                unwantedGO.transform.parent = CDebugSettings.Instance.m_transform;
                unwantedGO.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            }
            unwantedGO.transform.position = BowlingData.endPosition;
        }
        // The counter runs 1, 2, 3, 4, 5 and becomes 0 on the sixth call, then starts again.
        m_BallDeliveryRestriction++;
        if(m_BallDeliveryRestriction % 6 == 0)
        {
            m_BallDeliveryRestriction = 0;
        }
    }

    /// <summary>
    /// The second marker's renderer is set as requested and then hidden whenever the player is
    /// batting, so true has no visible effect in that case.
    /// </summary>
    public void SetEnableSecondMarker(bool a_Enable)
    {
        CMarkerAdjustment l_oMarkerObj = CGameFSM.Instance.GetSecondMarkerObject();
        if (l_oMarkerObj != null)
        {
            l_oMarkerObj.SetMarKerMeshRendererActive(a_Enable);
            if (CGameSettings.IsPlayerBatting)
            {
                l_oMarkerObj.SetMarKerMeshRendererActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the second marker's absolute scale when the marker object exists.
    /// </summary>
    public void SetSecondMarkerSize(float a_Size)
    {
        CMarkerAdjustment l_oMarkerObj = CGameFSM.Instance.GetSecondMarkerObject();
        if (l_oMarkerObj != null)
        {
            l_oMarkerObj.SetAbsoluteScale(a_Size);
        }
    }

    public void ResetBallParent()
    {
        BallModuleHandler.Reparent();
    }

#endregion

    #region Avatar Loading

    /// <summary>
    /// Coroutine that starts one registered handler per frame, then each singleton with a frame
    /// between them, ending with the camera. The list must not change while it runs, because the
    /// foreach enumerator throws if it does.
    /// </summary>
    public IEnumerator SetupAllModuleHandler()
    {
        foreach (CBaseModuleHandler moduleHandler in ModuleHandlersList)
        {
            moduleHandler.DoStart();
            yield return null;
        }

        CStumpsModuleHandler.Instance.DoStart();
        yield return null;

        CWicketKeeperModuleHandler.Instance.DoStart();
        yield return null;

        CBowlingModuleHandler.Instance.DoStart();
        yield return null;

        CBallModuleHandler.Instance.DoStart();
        yield return null;

        CUmpireModuleHandler.Instance.DoStart();
        yield return null;

        CCameraModuleHandler.Instance.DoStart();

    }

    /// <summary>
    /// Coroutine that waits for each registered handler's avatar setup to finish in turn, then each
    /// singleton's. There is an extra frame between singletons but none between list entries.
    /// </summary>
    public IEnumerator SetupAllAvatar()
    {
        foreach (CBaseModuleHandler moduleHandler in ModuleHandlersList)
        {
            yield return ( StartCoroutine(moduleHandler.SetupAvatar()));
        }

        yield return(StartCoroutine (CStumpsModuleHandler.Instance.SetupAvatar ()));
        yield return null;
        yield return(StartCoroutine (CWicketKeeperModuleHandler.Instance.SetupAvatar ()));
        yield return null;
        yield return(StartCoroutine (CBowlingModuleHandler.Instance.SetupAvatar ()));
        yield return null;
        yield return(StartCoroutine (CBallModuleHandler.Instance.SetupAvatar ()));
        yield return null;
        yield return(StartCoroutine (CUmpireModuleHandler.Instance.SetupAvatar ()));
        yield return null;
        yield return(StartCoroutine (CCameraModuleHandler.Instance.SetupAvatar ()));
    }

    /// <summary>
    /// Nets variant of avatar setup. Unlike SetupAllAvatar, it also waits a frame after each
    /// registered handler.
    /// </summary>
    public IEnumerator SetupAllAvatarForNets()
    {
        foreach (CBaseModuleHandler moduleHandler in ModuleHandlersList)
        {
            yield return (StartCoroutine(moduleHandler.SetupAvatarForNets()));
            yield return null;
        }

        yield return (StartCoroutine(CStumpsModuleHandler.Instance.SetupAvatarForNets()));
        yield return null;
        yield return (StartCoroutine(CWicketKeeperModuleHandler.Instance.SetupAvatarForNets()));
        yield return null;
        yield return (StartCoroutine(CBowlingModuleHandler.Instance.SetupAvatarForNets()));
        yield return null;
        yield return (StartCoroutine(CBallModuleHandler.Instance.SetupAvatarForNets()));
        yield return null;
        yield return (StartCoroutine(CUmpireModuleHandler.Instance.SetupAvatarForNets()));
        yield return null;
        yield return (StartCoroutine(CCameraModuleHandler.Instance.SetupAvatarForNets()));
    }

    /// <summary>
    /// Destroys the avatars of the registered handlers, then those of the keeper, bowling, ball,
    /// camera and stumps singletons.
    /// </summary>
    public void DestroyAllAvatar()
    {
        foreach (CBaseModuleHandler moduleHandler in ModuleHandlersList)
        {
            moduleHandler.DestroyAvatar();
        }

        CWicketKeeperModuleHandler.Instance.DestroyAvatar();
        CBowlingModuleHandler.Instance.DestroyAvatar();
        CBallModuleHandler.Instance.DestroyAvatar();
        CCameraModuleHandler.Instance.DestroyAvatar();
        CStumpsModuleHandler.Instance.DestroyAvatar();
    }

    /// <summary>
    /// Puts the fielders, bowler, keeper and ball into their idle states.
    /// </summary>
    public void SetAllPlayerInitialState()
    {
        FieldingChangeStateTo(CFieldingState.StateEvents.FielderIdleState);
        BowlingModuleHandler.ChangeStateTo(CBowlingState.EStateEvents.BowlingIdleState);
        CWicketKeeperModuleHandler.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperIdleState);
        BallModuleHandler.ChangeStateTo(CBallState.StateEvents.Idle);
    }

#endregion

    internal void PlayFielderAnimation(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs)
    {
        FieldingModuleHandler.PlayFielderAnimation(a_FielderAnimation, a_FielderIDs);
    }

    internal void PlayFielderAnimationInAnimator(int a_hashvalue, List<int> a_FielderIDs)
    {
        FieldingModuleHandler.PlayFielderAnimationInAnimator(a_hashvalue, a_FielderIDs);
    }

    internal void PlayFielderAnimationWithSpeed(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs, float a_Speed)
    {
        FieldingModuleHandler.PlayFielderAnimation(a_FielderAnimation, a_FielderIDs, a_Speed);
    }

    /// <summary>
    /// Uses a friction of 0.2 and a restitution of 0.7 unless the caller passes other values, and
    /// forwards them to the ball handler.
    /// </summary>
    internal Vector3 GetVelocityAfterBounce(Vector3 a_startPos, Vector3 a_endPos, Vector3 a_initialVeclocity, float a_friction = 0.2f, float a_restitution = 0.7f)
    {
        return BallModuleHandler.GetVelocityAfterBounce(a_startPos, a_endPos, a_initialVeclocity, a_friction, a_restitution);
    }

    /// <summary>
    /// Replaces the bowling handler's trajectory table. GetBallPointInTrajectoryForZ and
    /// CheckIfWideBall read from it.
    /// </summary>
    internal void SetBowlingTrajectoryPositions(Dictionary<float, CBallPositionNTime> a_list)
    {
        BowlingModuleHandler.BowlingTrajectoryPointsList = a_list;
    }

    internal CBallPositionNTime GetBallPointInTrajectoryForZ(float a_zPosition)
    {
        return BowlingModuleHandler.GetBallPointInTrajectoryForZ(a_zPosition);
    }

    internal Vector3 GetBallPositionAsPerBatingGrid(float a_zPosition)
    {
        return BowlingModuleHandler.GetBallPositionAsPerBatingGrid(a_zPosition);
    }
    /// <summary>
    /// Target for the batsman is the grid position the bowling handler gives at the striker's
    /// current depth.
    /// </summary>
    internal void SetBallTargetPosition()
    {
        BatsmanModuleHandler.SetBallTargetPosition(GetBallPositionAsPerBatingGrid(BatsmanModuleHandler.GetStrikerTransform().position.z));
    }

    /// <summary>
    /// Physics-step tick in the same order as OnGameUpdate: non-null registered handlers first,
    /// then the singletons.
    /// </summary>
    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);
        foreach (CBaseModuleHandler moduleHandler in m_listOfModuleHandlers)
        {
            if (moduleHandler != null)
            {
                moduleHandler.FixGameUpdate(a_fDeltaTime);
            }
        }

        CStumpsModuleHandler.Instance.FixGameUpdate(a_fDeltaTime);
        CWicketKeeperModuleHandler.Instance.FixGameUpdate(a_fDeltaTime);
        CBowlingModuleHandler.Instance.FixGameUpdate(a_fDeltaTime);
        CBallModuleHandler.Instance.FixGameUpdate(a_fDeltaTime);
        CUmpireModuleHandler.Instance.FixGameUpdate(a_fDeltaTime);
        CCameraModuleHandler.Instance.FixGameUpdate(a_fDeltaTime);
    }

    /// <summary>
    /// Late tick in the same order as OnGameUpdate, after Unity's regular updates for the frame.
    /// </summary>
    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);
        foreach (CBaseModuleHandler moduleHandler in m_listOfModuleHandlers)
        {
            if (moduleHandler != null)
            {
                moduleHandler.LateGameUpdate(a_fDeltaTime);
            }
        }

        CStumpsModuleHandler.Instance.LateGameUpdate(a_fDeltaTime);
        CWicketKeeperModuleHandler.Instance.LateGameUpdate(a_fDeltaTime);
        CBowlingModuleHandler.Instance.LateGameUpdate(a_fDeltaTime);
        CBallModuleHandler.Instance.LateGameUpdate(a_fDeltaTime);
        CUmpireModuleHandler.Instance.LateGameUpdate(a_fDeltaTime);
        CCameraModuleHandler.Instance.LateGameUpdate(a_fDeltaTime);
    }


    internal void InitiateBattingAIShots()
    {
        BatsmanModuleHandler.InitiateBattingAIShots();
    }

    /// <summary>
    /// Projectile data of the latest bat hit, stored by SetBallBatHitdata. It is null until the
    /// first call.
    /// </summary>
    CProjectileDataWithDirectionElevation m_shot;
    internal void SetBallBatHitdata(CProjectileDataWithDirectionElevation a_shot)
    {
        m_shot = a_shot;
    }

    internal CProjectileDataWithDirectionElevation GetBallBatHitdata()
    {
        return m_shot;
    }

    internal void SetBatsmanAIShotAttribute(float a_Strength, float a_Elevation)
    {
        BatsmanModuleHandler.Striker.SetBatsmanAIShotAttribute(a_Strength, a_Elevation);
    }

    /// <summary>
    /// Holds the bowling side's match data. IsPowerPlayOn overwrites it on every call.
    /// </summary>
    CMatchDataVO bowlingTeam;
    #region PowerPlay

    /// <summary>
    /// Power play runs while the bowling side's completed overs are fewer than PowerPlayOvers.
    /// Integer division counts only full overs, so with 6 balls per over, 13 balls bowled is over
    /// 2, and with 2 power-play overs that returns false.
    /// </summary>
    public bool IsPowerPlayOn()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            bowlingTeam = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData;
        }
        else
        {
            bowlingTeam = CGameFSM.Instance.MatchScoreManager.m_UserMatchData;
        }
        int currentOver = bowlingTeam.m_BallsBowled / CGameSettings.m_ballsPerOver;
        if (currentOver < CGameSettings.PowerPlayOvers)
        {
            return true;
        }
        return false;
    }

    #endregion
    
    internal void SetNonStrikerPositionOppositeToBowlerBowlingSide()
    {
        BatsmanModuleHandler.SetNonStrikerPositionOppositeToBowlerBowlingSide();
    }

    #region GameState Change Functions

    /// <summary>
    /// Entry sequence: when the player is batting, both batsmen enter with the batsman-entry
    /// camera. When the AI is batting, the fielders enter with the fielder-entry camera. The camera
    /// is reparented before each switch.
    /// </summary>
    public void OnBatsmanGameEntry()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            StrikerChangeStateTo(CStrikerState.StateEvents.GameEntry);
            NonStrikerChangeStateTo(CNonStrikerState.StateEvents.GameEntry);
            CCameraModuleHandler.Instance.ReParent();
            CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraBatsmanEntryState);
        }
        else
        {
            FieldingChangeStateTo(CFieldingState.StateEvents.FielderEntryState);
            CCameraModuleHandler.Instance.ReParent();
            CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraFielderEntryState);
        }
    }

    public void ChangeStateForBatsmanEntry()
    {
        CCameraModuleHandler.Instance.ReParent();
        CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraBatsmanEntryState);
    }

    public void ChangeStateForBatsmanExit()
    {
        CCameraModuleHandler.Instance.ReParent();
        CCameraModuleHandler.Instance.ChangeStateTo(CCameraState.StateEvents.CameraBatsmanExitState);
    }

#endregion

    /// <summary>
    /// Shortcut to the game FSM's score manager. MoveToNextBallLogic uses it for totals, targets
    /// and over data.
    /// </summary>
    public CMatchScoreManager MatchScoreManager
    {
        get { return CGameFSM.Instance.MatchScoreManager; }
    }

    
    #region ObjectSet_Get
    internal void SetBowlerDataStartPos()
    {
        BowlingModuleHandler.SetBowlerDataStartPosition();
    }
    internal CBatsman GetNonStriker()
    {
        return BatsmanModuleHandler.NonStriker;
    }

    internal CBatsman GetStriker()
    {
        return BatsmanModuleHandler.Striker;
    }

    /// <summary>
    /// Event of the striker state machine's current state. It throws if the FSM has no current
    /// state.
    /// </summary>
    internal CStrikerState.StateEvents GetStrikerFSMCurrentState()
    {
        return BatsmanModuleHandler.m_StrikerFSM.CurrentState.m_stateEvent;
    }

    internal CNonStrikerState.StateEvents GetNonStrikerFSMCurrentState()
    {
        return BatsmanModuleHandler.m_NonStrikerFSM.CurrentState.m_stateEvent;
    }

    /// <summary>
    /// The bowler's foot step transform is preferred when present, and the bowler's root position
    /// is used when it is not.
    /// </summary>
    internal Vector3 GetBowlerFootPosition()
    {
        if (BowlingModuleHandler.Bowler.m_FootStepTransform != null)
        {
            return BowlingModuleHandler.Bowler.m_FootStepTransform.position;
        }
        return BowlingModuleHandler.Bowler.transform.position;
    }

    /// <summary>
    /// Fast bowlers use the main pitching range and all others use the spin range.
    /// </summary>
    internal void BowlerPictchData(out Vector3 m_topLeftLimit, out Vector3 m_bottomRightLimit)
    {

        if (CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.IsCurrentBowlerIsFastBowler())
        {
            m_topLeftLimit = BowlingModuleHandler.m_BallPitchingData.m_pointFrom;
            m_bottomRightLimit = BowlingModuleHandler.m_BallPitchingData.m_pointTo;
        }
        else
        {
            m_topLeftLimit = BowlingModuleHandler.m_BallPitchingData.m_pointSpinFrom;
            m_bottomRightLimit = BowlingModuleHandler.m_BallPitchingData.m_pointSpinTo;
        }
    }

    internal void SetBowlingSpeed(float  value)
    {
        BowlingModuleHandler.SetBowlingSpeed(value);
    }

    /// <summary>
    /// The minimum is fixed at 0 and the maximum is the bowling handler's top speed.
    /// </summary>
    internal void SetBowlerExtermeSpeed(out float m_MinSpeedFactorSpeed, out float m_MaxSpeedFactorSpeed)
    {
        m_MinSpeedFactorSpeed = 0f;
        m_MaxSpeedFactorSpeed = BowlingModuleHandler.m_maximumSpeed;
    }

    internal void SetStadium(CStadiumControl cStadiumControl)
    {
        InGameModuleHandler.SetStadium(cStadiumControl);
    }

    internal void RemoveStadium()
    {
        InGameModuleHandler.RemoveStadium();
    }

    internal void OverComplete()
    {
        InGameModuleHandler.OverComplete();
    }

    /// <summary>
    /// Uses the striker's foot step transform, which is the depth CheckIfWideBall samples the
    /// trajectory at.
    /// </summary>
    internal Vector3 GetBatsmanPosition()
    {
        return GetStriker().m_FootSteps.position;
    }

    #endregion
    
    internal void ChangeToNewBowler()
    {
        BowlingModuleHandler.ChangeToNewBowler();
    }

    /// <summary>
    /// Handles the ball hitting the body. It is skipped during the batting tutorial and in Nets
    /// mode. The body-hit flag is set before the ball handler's verdict is used. Every verdict then
    /// puts the ball in its body-hit state and waits one second before resetting.
    /// </summary>
    internal void CheckForLBW()
    {
        if(CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Batting)
        {
            return;
        }
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets)
        {
            return;
        }
        var state = BallModuleHandler.CheckForLBW();
        CGameSettings.m_bBallBodyHit = true;
        switch (state)
        {
            // ContinueAsItIs and NotEvenClose are handled the same way: the non-striker returns to
            // the crease and there is no appeal.
            case CBallModuleHandler.eLBWStates.ContinueAsItIs:
            case CBallModuleHandler.eLBWStates.NotEvenClose:
                {
                    NonStrikerChangeStateTo(CNonStrikerState.StateEvents.ReturnToCrease);
                    BallModuleHandler.ChangeStateTo(CBallState.StateEvents.BallBodyHit);
                    StartCoroutine(WaitBeforeGameResetInLBWDecision());
                }
                break;
            case CBallModuleHandler.eLBWStates.Close:
                {
                    NonStrikerChangeStateTo(CNonStrikerState.StateEvents.ReturnToCrease);
                    // A close call is recorded as UMPIRE_NOT_OUT, with an appeal from the
                    // fielders. CalculateEdgeProbability and ResetGamePlayBall treat it the same
                    // as NOT_OUT.
                    CGameSettings.WicketType = CGameSettings.EWicketType.UMPIRE_NOT_OUT;
                    
                    BallModuleHandler.ChangeStateTo(CBallState.StateEvents.BallBodyHit);
                    FieldingChangeStateTo(CFieldingState.StateEvents.FielderAppealState);
                    StartCoroutine(WaitBeforeGameResetInLBWDecision());
                }
                break;
            case CBallModuleHandler.eLBWStates.Out:
                {
                    // The striker is given out LBW only when CheckNoBallOrFreeBall returns true.
                    // Otherwise the LBW is kept only as TempWicketType and WicketType is
                    // unchanged.
                    if (CGameFSM.Instance.CheckNoBallOrFreeBall())
                    {
                        GetStriker().m_IsBatsmanOut = true;
                        CGameSettings.WicketType = CGameSettings.EWicketType.LBW;
                    }
                    else
                    {
                        CGameSettings.TempWicketType = CGameSettings.EWicketType.LBW;
                    }
                    BallModuleHandler.ChangeStateTo(CBallState.StateEvents.BallBodyHit);
                    FieldingChangeStateTo(CFieldingState.StateEvents.FielderAppealState);
                    StartCoroutine(WaitBeforeGameResetInLBWDecision());
                }
                break;
        }
    }

    /// <summary>
    /// Waits one second, then starts the reset unless the ball-hit flag was set during the wait, in
    /// which case no reset is triggered here.
    /// </summary>
    private IEnumerator WaitBeforeGameResetInLBWDecision()
    {
        yield return new WaitForSeconds(1.0f);
        if (CGameSettings.m_bBallHit == false)
        {
            DebugUtils.Log("----------------5", 8, DebugCategory.ALL);
            SetGameReadyForReset();
        }
    }

    /// <summary>
    /// Swaps the bowler with a fielder. The fielder with the given id is removed from the fielding
    /// list and dressed as a bowler with the bowling side's kit. If an outgoing bowler object is
    /// passed, it joins the fielders under the fielder holder, is dressed as a fielder, plays the
    /// idle animation, and the fielder positions are reset.
    /// </summary>
    public GameObject SwapToNewBowler(int aCurrentBowlerID, GameObject aBowlerInstance)
    {
        GameObject newBowler = FieldingModuleHandler.RemoveBowlerFromList(aCurrentBowlerID);
        if (newBowler == null)
        {
            DebugUtils.Log("newBowler is NULL SwapToNewBowler -- " + aCurrentBowlerID, 0, DebugCategory.ALL);
        }
        // The bowling side's data supplies the dress name: the opponent's when the player bats,
        // otherwise the user's.
        CMatchDataVO l_Data = (CGameSettings.IsPlayerBatting ? CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData : CGameFSM.Instance.MatchScoreManager.m_UserMatchData);
        CBowler bowlerScript = newBowler.GetComponent<CBowler>();
		bowlerScript.MakeBowlerPlayer(l_Data.m_strDressName, bowlerScript.IGPlayer.m_eBowlingTier, CGameFSM.Instance.IsUserTeam(l_Data));
        // With no outgoing bowler object, only the new bowler is set up and returned.
        if (aBowlerInstance == null)
        {
            return newBowler;
        }
        CBowler newScript = aBowlerInstance.GetComponent<CBowler>();
        FieldingModuleHandler.AddBowlerToFieldingList(newScript);
        aBowlerInstance.transform.parent = FieldingModuleHandler.m_FielderHolder.transform;
       
		newScript.MakeFielderPlayer(l_Data.m_strDressName, newScript.IGPlayer.m_eBowlingTier, CGameFSM.Instance.IsUserTeam(l_Data));
        newScript.PlayAnimationInAnimator(CGameFSM.Instance.AnimationHashIDs.FL_sfielder_idle);
        FieldingModuleHandler.SetFielderPosition();
        return newBowler;
    }

    internal void GameplayLoadingComplete()
    {
        InGameChangeStateTo(CInGameState.StateEvents.BattingEntryState);
    }

    /// <summary>
    /// Run-out check when the ball reaches the stumps at one end. With no run started, the result
    /// is NOT_OUT. Otherwise the batsman heading for that end is tested, with the striker checked
    /// before the non-striker. If nobody is caught short, the result ends up NOT_OUT.
    /// </summary>
    internal void CheckIfBatsmanRunOutOrNot(bool a_IsStrikerEnd = true)
    {
        // A queued follow-on run is cancelled as soon as the stumps are hit, whatever the result.
        CGameSettings.m_bQueueContinuousRun = false;
        if(CGameSettings.m_bBatsmanRunningStarted == false)
        {
            CGameSettings.WicketType = CGameSettings.EWicketType.NOT_OUT;
            return;
        }
        if (a_IsStrikerEnd == true)
        {
            // After the batsmen have crossed, the one running toward this end is at risk.
            if (CGameSettings.m_bBatsmanCrossOverDone)
            {
                // With else-if, when the striker matches the running status, the non-striker is
                // not tested, even if the striker made the crease.
                if (GetStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd)
                {
                    if (CheckRunoutCrease(GetStriker(), a_IsStrikerEnd))
                        return;
                }
                else if (GetNonStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd)
                {
                    if (CheckRunoutCrease(GetNonStriker(), a_IsStrikerEnd))
                        return;
                }
            }
            else
            {
                // A cancelled run means the batsman is turning back toward this end, so the one
                // running for this end is tested.
                if (CGameSettings.m_bCancelTheRunNow)
                {
                    if (GetStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd)
                    {
                        if (CheckRunoutCrease(GetStriker(), a_IsStrikerEnd))
                            return;
                    }
                    else if (GetNonStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd)
                    {
                        if (CheckRunoutCrease(GetNonStriker(), a_IsStrikerEnd))
                            return;
                    }
                }
                else
                {
                    // Before the crossover, with the run still on, the batsman at risk at this end
                    // is the one running toward the far end.
                    if (GetStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd)
                    {
                        if (CheckRunoutCrease(GetStriker(), a_IsStrikerEnd))
                            return;
                    }
                    else if (GetNonStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd)
                    {
                        if (CheckRunoutCrease(GetNonStriker(), a_IsStrikerEnd))
                            return;
                    }
                }
            }
        }
        else
        {
            // Mirror of the striker-end logic for the non-striker end, with the running statuses
            // reversed.
            if (CGameSettings.m_bBatsmanCrossOverDone)
            {
                if (GetStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd)
                {
                    if (CheckRunoutCrease(GetStriker(), a_IsStrikerEnd))
                        return;
                }
                else if (GetNonStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd)
                {
                    if (CheckRunoutCrease(GetNonStriker(), a_IsStrikerEnd))
                        return;
                }
            }
            else
            {
                if (CGameSettings.m_bCancelTheRunNow)
                {
                    if (GetStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd)
                    {
                        if (CheckRunoutCrease(GetStriker(), a_IsStrikerEnd))
                            return;
                    }
                    else if (GetNonStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd)
                    {
                        if (CheckRunoutCrease(GetNonStriker(), a_IsStrikerEnd))
                            return;
                    }
                }
                else
                {
                    if (GetStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd)
                    {
                        if (CheckRunoutCrease(GetStriker(), a_IsStrikerEnd))
                            return;
                    }
                    else if (GetNonStriker().ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd)
                    {
                        if (CheckRunoutCrease(GetNonStriker(), a_IsStrikerEnd))
                            return;
                    }
                }
            }
        }
        // Reached when no one is tested or no tested batsman is short of the crease.
        CGameSettings.WicketType = CGameSettings.EWicketType.NOT_OUT;
    }

    /// <summary>
    /// Crease test against a fixed z of 9 at the striker end and −9 at the other end. At the
    /// striker end, the batsman is safe only when the bat tip z is at least 9 and the body z is at
    /// most 9. For example, tip 9.3 with body 8.8 is safe, while tip 8.5 is out. The non-striker
    /// end is the mirror image at −9.
    /// </summary>
    private bool CheckRunoutCrease(CBatsman aBatsman, bool aIsTowardsStrikerEnd)
    {
        var reachedPositionZ = aBatsman.m_BatBoneTip.transform.position.z;
        var boundingPositionZ = aBatsman.transform.position.z;
        if (aIsTowardsStrikerEnd)
        {
            // The bat tip short of the line means out.
            if (reachedPositionZ < 9f)
            {
                SetRunout(aBatsman);
                return true;
            }
            // The body past the line also counts as out in this test.
            if (boundingPositionZ > 9f)
            {
                SetRunout(aBatsman);
                return true;
            }

            return false;
        }
        else
        {
            if (reachedPositionZ > -9f)
            {
                SetRunout(aBatsman);
                return true;
            }
            if (boundingPositionZ < -9f)
            {
                SetRunout(aBatsman);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Marks the batsman as out, records RUNOUT in both the wicket type and the temporary wicket
    /// type, and starts the keeper's celebration.
    /// </summary>
    private void SetRunout (CBatsman a_Batsman)
    {
        a_Batsman.m_IsBatsmanOut = true;
        CGameSettings.WicketType = CGameSettings.EWicketType.RUNOUT;
        CGameSettings.TempWicketType = CGameSettings.EWicketType.RUNOUT;
        CWicketKeeperModuleHandler.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperCelebrationState);
    }

    /// <summary>
    /// A time of zero or less applies the direct hit at once. Otherwise MonoBehaviour.Invoke
    /// schedules it by method name, so renaming InvokeSetStumpsStrikerEndDirectHitState would make
    /// the scheduled call silently not happen.
    /// </summary>
    internal void SetBallStrikerEndStumpsReachTime(float a_Time)
    {
        if (a_Time <= 0)
        {
            InvokeSetStumpsStrikerEndDirectHitState();
        }
        else
        {
            Invoke("InvokeSetStumpsStrikerEndDirectHitState", a_Time);
        }
    }

    /// <summary>
    /// Sets the stumped flag and moves the striker-end stumps into their direct-hit state.
    /// </summary>
    private void InvokeSetStumpsStrikerEndDirectHitState()
    {
        CGameSettings.m_bOnWKStumped = true;
        CStumpsModuleHandler.Instance.ChangeStrikerStateTo(CStumpsStrikerState.StateEvents.StrikerDirectHitState);
    }

    /// <summary>
    /// Same immediate-or-delayed rule for the non-striker end, scheduled by method name.
    /// </summary>
    internal void SetBallNonStrikerEndStumpsReachTime(float a_Time)
    {
        if (a_Time <= 0)
        {
            InvokeSetStumpsNonStrikerEndDirectHitState();
        }
        else
        {
            Invoke("InvokeSetStumpsNonStrikerEndDirectHitState", a_Time);
        }
    }

    private void InvokeSetStumpsNonStrikerEndDirectHitState()
    {
        CGameSettings.m_bOnWKStumped = true;
        CStumpsModuleHandler.Instance.ChangeNonStrikerStateTo(CStumpsNonStrikerState.StateEvents.NonStrikerDirectHitState);
    }

    public float GetNormalisedFielderRunningSpeed(float speed)
    {
        return FieldingModuleHandler.GetNormalisedFielderRunningSpeed(speed);
    }

    public float GetNormalisedFielderRunningAnimationSpeed(float transform_speed)
    {
        return FieldingModuleHandler.GetNormalisedFielderRunningAnimationSpeed(transform_speed);
    }

    public List<Transform> getFieldersTransform()
    {
        return FieldingModuleHandler.getFieldersTransform();
    }

    internal void setThrowPosition(CFielder a_Fielder)
    {
        FieldingModuleHandler.setThrowPosition(a_Fielder);
    }

    internal Transform getThrowTargetTransform()
    {
         return FieldingModuleHandler.getThrowTargetTransform();
    }

    /// <summary>
    /// Classifies the pitching length. A bowler animation of NONE counts as Good. Fast and medium
    /// run-ups use the fast-bowler grid, and every other animation uses the spin grid.
    /// </summary>
    public void SetBowlerPositionRegion(CAnimationEnums.BowlerAnimation a_BowlerType, Vector3 a_BouncePosition)
    {
        if (a_BowlerType == CAnimationEnums.BowlerAnimation.NONE)
        {
            CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Good;
        }
        else if(a_BowlerType == CAnimationEnums.BowlerAnimation.FAST_START || a_BowlerType == CAnimationEnums.BowlerAnimation.Fast_Bowler_Left || a_BowlerType == CAnimationEnums.BowlerAnimation.Fast_Bowler_Right
           || a_BowlerType == CAnimationEnums.BowlerAnimation.MEDIUM_START || a_BowlerType == CAnimationEnums.BowlerAnimation.Medium_Bowler_Left || a_BowlerType == CAnimationEnums.BowlerAnimation.Medium_Bowler_Right)
        {
            SetFastBowlerPositionRegion(a_BouncePosition);
        }
        else
        {
            SetSpinBowlerPositionRegion(a_BouncePosition);
        }
    }

    /// <summary>
    /// The pitch between the delivery minimum and maximum is split into m_Total_No_PitchGrid equal
    /// cells, and the bounce z picks a cell. Example: min 0, max 13 and 13 cells give cells 1 long,
    /// and z 6.4 falls in cell 6, which is Full. Cells 0–1 are Very_Short, 2–3 Short, 4–5 Good, 6–9
    /// Full, 10 Yorker and 11–12 Full_Toss.
    /// </summary>
    internal void SetFastBowlerPositionRegion(Vector3 aBouncePosition)
    {
        float l_MaximumPitchPositionForBallDelivery = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_MaximumPitchPositionForBallDelivery;
        float l_MinimumPitchPositionForBallDelivery = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_MinimumPitchPositionForBallDelivery;

        float l_PitchZoneRange = l_MaximumPitchPositionForBallDelivery - l_MinimumPitchPositionForBallDelivery;
        float l_SinglePitchLength = l_PitchZoneRange / CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Total_No_PitchGrid;

        // The int cast truncates toward zero. A bounce up to one cell before the minimum still
        // gives cell 0, while anything further back gives a negative cell that matches no case and
        // stays Good.
        int l_iWhichPitchGrid = (int)((aBouncePosition.z - l_MinimumPitchPositionForBallDelivery) / l_SinglePitchLength);
        CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Good;
        switch (l_iWhichPitchGrid)
        {
            case 0:
            case 1:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Very_Short;
                break;

            case 2:
            case 3:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Short;
                break;

            case 4:
            case 5:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Good;
                break;

            case 6:
            case 7:
            case 8:
            case 9:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Full;
                break;

            case 10:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Yorker;
                break;

            case 11:
            case 12:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Full_Toss;
                break;
        }
        // A cell past the table leaves Good in place. A bounce beyond the maximum pitch position
        // is then turned into Full_Toss, while one before the minimum remains Good.
        if (CGameSettings.CurrentBallPitchingRegion == CGameSettings.eBallPitchingRegion.Good)
        {
            if (aBouncePosition.z > l_MaximumPitchPositionForBallDelivery)
            {
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Full_Toss;
            }
        }
    }

    /// <summary>
    /// Spin version of the same cell split with a shorter table: 0–1 Very_Short, 2–3 Short, 4–5
    /// Good, 6–7 Full, 8 Yorker and 9–10 Full_Toss. Cells outside the table fall back to Good.
    /// </summary>
    private void SetSpinBowlerPositionRegion(Vector3 aBouncePosition)
    {
        float l_MaximumPitchPositionForBallDelivery = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_MaximumPitchPositionForBallDelivery;
        float l_MinimumPitchPositionForBallDelivery = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_MinimumPitchPositionForBallDelivery;

        float l_PitchZoneRange = l_MaximumPitchPositionForBallDelivery - l_MinimumPitchPositionForBallDelivery;
        float l_SinglePitchLength = l_PitchZoneRange / CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CurrentBowlingAnimData.m_Total_No_PitchGrid;

        int l_iWhichPitchGrid = (int)((aBouncePosition.z - l_MinimumPitchPositionForBallDelivery) / l_SinglePitchLength);

        CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Good;
        switch (l_iWhichPitchGrid)
        {
            case 0:
            case 1:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Very_Short;
                break;

            case 2:
            case 3:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Short;
                break;

            case 4:
            case 5:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Good;
                break;

            case 6:
            case 7:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Full;
                break;

            case 8:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Yorker;
                break;

            case 9:
            case 10:
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Full_Toss;
                break;
        }

        // As in the fast table, Good beyond the maximum pitch position becomes Full_Toss.
        if (CGameSettings.CurrentBallPitchingRegion == CGameSettings.eBallPitchingRegion.Good)
        {
            if (aBouncePosition.z > l_MaximumPitchPositionForBallDelivery)
            {
                CGameSettings.CurrentBallPitchingRegion = CGameSettings.eBallPitchingRegion.Full_Toss;
            }
        }
    }
    /// <summary>
    /// After a new batsman arrives, both batsmen are reset to None, their default resources are
    /// reloaded and the camera state is checked.
    /// </summary>
    public void setAttriubuteAfterBatsmanEntry()
    {
        BatsmanModuleHandler.StrikerChangeStateTo(CStrikerState.StateEvents.None);
        BatsmanModuleHandler.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.None);
        SetDefaultResourceForBatsman();
        CameraStateCheck();
    }

    /// <summary>
    /// Runs when the new bowler is the current wicket keeper. The keeper's player data is swapped
    /// with the first fielder's, and both objects are renamed and the keeper re-dressed, so the
    /// bowler can be taken from the fielder list. It needs at least one fielder.
    /// </summary>
    internal void TestForNewBowlerAsWicketKeeper(int aNewBowlerID, CMatchDataVO aTeam)
    {
        if (aNewBowlerID != CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.IGPlayer.m_iID)
        {
            return;
        }

        CFielder firstFielder = FieldingModuleHandler.ListOfFielder[0];
        CWicketKeeper realWicketKeeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper;

        // A copy of the fielder's player data is made first, because SwapData on the fielder
        // overwrites it with the keeper's data.
        CIGModelPlayer _tempPlayer = new CIGModelPlayer(firstFielder.IGPlayer);
        firstFielder.SwapData(realWicketKeeper.IGPlayer);
        firstFielder.gameObject.name = firstFielder.IGPlayer.m_strPlayerName;

        realWicketKeeper.SwapData(_tempPlayer);
        CMatchDataVO l_Data = (CGameSettings.IsPlayerBatting ? CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData : CGameFSM.Instance.MatchScoreManager.m_UserMatchData);
		// The dress comes from the bowling side's data, while the user-team flag comes from the
		// aTeam argument.
		realWicketKeeper.MakeWicketKeeper (l_Data.m_strDressName, realWicketKeeper.IGPlayer.m_eBattingTier, CGameFSM.Instance.IsUserTeam(aTeam));
        realWicketKeeper.gameObject.name = realWicketKeeper.IGPlayer.m_strPlayerName;
    }

    /// <summary>
    /// Reverses the swap above. When the original keeper is not keeping and is not the current
    /// bowler, that player is found among the fielders by id, and the data is swapped back. An
    /// error is logged and nothing changes if the original keeper is not in the fielder list.
    /// </summary>
    internal void TetForWicketKeeperReset(CMatchDataVO aTeam)
    {
        int CurrentBowlerID = aTeam.m_CurrentBowlerId;

        if (CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.IsOriginalKeeperKeeping() == false && CurrentBowlerID != CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_OriginalWicketkeeperID)
        {
            CFielder originalWicketKeeper = FieldingModuleHandler.ListOfFielder.FirstOrDefault(player => player.IGPlayer.m_iID == CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_OriginalWicketkeeperID);

            if (originalWicketKeeper == null || originalWicketKeeper == null)
            {
                DebugUtils.LogError("Wicketkeeper not found in the fielder list, something went very wrong");
                return;
            }

            CWicketKeeper currentWicketKeeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper;

            // Same copy-then-swap order as TestForNewBowlerAsWicketKeeper, so neither player's
            // data is lost during the exchange.
            CIGModelPlayer _tempPlayer = new CIGModelPlayer(originalWicketKeeper.IGPlayer);
            originalWicketKeeper.SwapData(currentWicketKeeper.IGPlayer);
            originalWicketKeeper.gameObject.name = originalWicketKeeper.IGPlayer.m_strPlayerName;

            currentWicketKeeper.SwapData(_tempPlayer);
            CMatchDataVO l_Data = (CGameSettings.IsPlayerBatting ? CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData : CGameFSM.Instance.MatchScoreManager.m_UserMatchData);
			currentWicketKeeper.MakeWicketKeeper (l_Data.m_strDressName, currentWicketKeeper.IGPlayer.m_eBattingTier, CGameFSM.Instance.IsUserTeam(aTeam));
            currentWicketKeeper.gameObject.name = currentWicketKeeper.IGPlayer.m_strPlayerName;
        }
    }

    #region Feedback
    /// <summary>
    /// The timing feedback popup is added only when the player is batting.
    /// </summary>
    internal void TriggerTimingPopup()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.INLINE_TIMING_FEEDBACK_PAGE, null);
        }
    }

    /// <summary>
    /// Returns early for AI batting. Otherwise it refreshes the expected grid position on the score
    /// HUD when the page is present.
    /// </summary>
    internal void UpdateExpectedGridPosition()
    {
        if (!CGameSettings.IsPlayerBatting)
        {
            return;
        }

        CInGameScoreHudPage inGameScoreHudPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (inGameScoreHudPage != null)
        {          
            inGameScoreHudPage.UpdateExpectedGridPosition();
        }
    }
    #endregion
}
