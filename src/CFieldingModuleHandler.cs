/*
 * Runs the fielding side during a match. It spawns a fielder for every team member except the
 * wicketkeeper, places them from a preset table, forwards each frame update to the fielding FSM
 * and to every listed fielder, and decides catch timing, throw targets and stumping runs.
 * ListOfFielder is the shared state: the AI data's FielderID, the nearest-fielder entries and the
 * animation calls all index into it, and the bowler and wicketkeeper are appended to it and
 * removed from it at runtime, so indices depend on the order of those calls. SetFielderPosition
 * needs FieldSetting, which SetupAvatar loads after creating the fielders. Catch-frame lookups
 * need the animation table that OnStart loads in the first innings. Stumping animations are
 * scheduled with Invoke so their catch frame lines up with the ball's arrival, and
 * CancelNonStrikerStumpingInvokes undoes the scheduling for both ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LORROTEC;
using System.Xml.Serialization;

public class CFieldingModuleHandler : CBaseModuleHandler
{
    public enum EStumpingPosition          //NB: During Stumping, shows which stumps Fielder is going for
    {
        /// <summary>
        /// Zero value, so a default-initialised field of this type means no end is targeted.
        /// </summary>
        NONE = 0,
        STRIKER_END,
        NON_STRIKER_END
    };

    /// <summary>
    /// Initialised in OnStart and driven from the three update hooks. ChangeStateTo and
    /// GetPreviousFieldingState use it without a null check, so it must be assigned before either
    /// is called.
    /// </summary>
    public CFieldingFSM m_FieldingFSM;
    /// <summary>
    /// Each spawned fielder's transform is parented under this object in SetupAvatar.
    /// </summary>
    public GameObject m_FielderHolder;

    /// <summary>
    /// Seconds from the start of the chosen pick-up or catch animation to its catch frame, set by
    /// SetCatchTimeOfAnimationFromXML. For example, a catch frame of 12 at 24 frames per second
    /// gives 0.5 s.
    /// </summary>
    public float m_CatchTime = 0;

    /// <summary>
    /// Cycled by ChangeFieldingPositions between 1 and 2. Initialize and OnStart reset it to 5, so
    /// the next ChangeFieldingPositions call wraps it to 1.
    /// </summary>
    private int m_iFieldingID = 5;
    /// <summary>
    /// Output range for GetNormalisedFielderRunningSpeed, and the input range for
    /// GetNormalisedFielderRunningAnimationSpeed.
    /// </summary>
    private float m_minimumRunningSpeed = 7f;
    private float m_maximumRunningSpeed = 11f;
    /// <summary>
    /// Input range of the running-speed stat that GetNormalisedFielderRunningSpeed maps onto the 7
    /// to 11 speed range.
    /// </summary>
    private float m_minimumRunningSpeedInStat = 30f;
    private float m_maximumRunningSpeedInStat = 150f;

    /// <summary>
    /// Distance covered by one cycle of the fielder_run animation, read from the XML table. It is
    /// only refreshed when OnStart runs in the first innings.
    /// </summary>
    private float m_TransformInRunAnimation = 0;

    /// <summary>
    /// Created lazily by ListOfFielder. The update hooks read this field directly, so they skip the
    /// fielders entirely until something has touched the property.
    /// </summary>
    private List<CFielder> m_listOfFielders;
    /// <summary>
    /// Null until ChangeStateTo is called with AI data. IsWicketKeeperFielding,
    /// IsFielderInvolvedInFielding and GetIsDirectHitThrow all read it, so they need that call to
    /// have happened first.
    /// </summary>
    private CFieldingAIData m_FieldingAIData = null;

    /// <summary>
    /// Replaced on every CreateDummyBall call, and the previous instance is destroyed first.
    /// </summary>
    public GameObject dummyBall;

    [SerializeField]
    private CFieldingAI m_fieldingAI;

    /// <summary>
    /// If this is left unassigned, LoadFielderAnimationsData fills it from Resources at
    /// CGameSettings.FielderAnimFilePath.
    /// </summary>
    public TextAsset itemXMLFile;
    /// <summary>
    /// Deserialized from itemXMLFile. Every lookup is a linear search comparing m_animationName
    /// with a FielderAnimation enum name.
    /// </summary>
    private List<FielderAnimationsData> m_listOfFielderAnimations;

    /// <summary>
    /// Fielder currently sent to the non-striker stumps, or null.
    /// InvokePlayFielderNonStrikerStumpingAnimation dereferences it when its Invoke fires.
    /// </summary>
    private CFielder m_FielderGoingToNonStrikerStumpsForStumping;
    /// <summary>
    /// Last ball arrival time passed to SetBallThrowTimeToReachNonStrikerEndFielder, in seconds.
    /// </summary>
    private float m_TimeForBallToReachNonStrikerEndFielder = 0;

    /// <summary>
    /// Fielder currently sent to the striker stumps, or null. CancelNonStrikerStumpingInvokes
    /// clears it together with the non-striker fielder.
    /// </summary>
    public CFielder m_FielderGoingToStrikerStumpsForStumping;
    private float m_TimeForBallToReachStrikerEndFielder = 0;

    /// <summary>
    /// Asset loaded from Resources "Data/AllFielderPositionData" at the end of SetupAvatar. It
    /// supplies the preset list and the position lookups.
    /// </summary>
    private CFielderSetting m_fieldSetting;
    /// <summary>
    /// Index into FieldSetting.m_ListOfFieldingPresets. It is reset to 0 in OnStart and moved by
    /// the next/previous and defence/attack/power-play setters.
    /// </summary>
    public int m_ifieldsetID = 0;

    /// <summary>
    /// This method returns run transform.
    /// </summary>
    public float RunTransform
    {
        get
        { 
            return m_TransformInRunAnimation;
        }
    }

    /// <summary>
    /// This method returns list of fielders.
    /// </summary>
    public List<CFielder> ListOfFielder {
        get {
            // Creating the list on first access means callers of the property never get null, even
            // before SetupAvatar has run.
            if (m_listOfFielders == null)
            {
                m_listOfFielders = new List<CFielder>();
            }
            return m_listOfFielders;
        }
    }

    /// <summary>
    /// This method return fielding AI data.
    /// </summary>
    public CFieldingAIData FieldingAIData
    {
        get
        {
            return m_FieldingAIData;
        }
    }

    /// <summary>
    /// This method returns fielding AI.
    /// </summary>
    public CFieldingAI FieldingAI
    {
        get
        {
            return m_fieldingAI;
        }
    }
    
    /// <summary>
    /// This method initializes all values in fielding handler.
    /// </summary>
    public override void Initialize()
    {
        // Assigned before base.Initialize so the handler type is already set while the base
        // initialisation runs.
        ModuleHandlerType = EModuleHandler.FieldingModule;

        base.Initialize();

        // Starting at 5 means the first ChangeFieldingPositions call yields 1, because 6 is
        // greater than 2.
        m_iFieldingID = 5;
    }

    /// <summary>
    /// This method do all initial setups in fielding handler.
    /// </summary>
    override protected void OnStart()
    {
        base.OnStart();
       
		CGameSettings.LoadingText = "Fielders forming the Death Circle"; 
        m_iFieldingID = 5;

        // Each fielder is started before the fielding FSM is initialised.
        foreach(CFielder _fielder in ListOfFielder)
        {
            _fielder.DoStart();
        }

        m_FieldingFSM.Init();

        // The animation table and the run distance are loaded only in the first innings. Later
        // innings keep using the list already held by this handler, so GetCatchFrame and the
        // catch-time code rely on that first load.
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
        {
            LoadFielderAnimationsData();
            SetRunAnimationTransform();
        }

        // Each start places the fielders from the first preset, whatever preset was active before.
        m_ifieldsetID = 0;
        SetFielderPosition();     
    }

    public override IEnumerator SetupAvatar()
    {
        base.SetupAvatar();
		CGameSettings.LoadingText = "Fielders Dressing Up";
        // The fielding team is the opponent's when the player bats, otherwise the user's team.
        CMatchDataVO teamData = CGameSettings.IsPlayerBatting ? CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData : CGameFSM.Instance.MatchScoreManager.m_UserMatchData;

        // One generic prefab is loaded asynchronously, and it is instantiated once per fielder
        // below.
        ResourceRequest playerResourceRequest = Resources.LoadAsync("MainCharacters/bowler_generic");
        yield return playerResourceRequest;

        foreach (CTeamDataVO data in teamData.m_TeamData)
        {
            // The wicketkeeper gets no fielder here. It joins the list only through
            // AddWicketKeeperToFieldingList.
            if (data.ModelPlayer.m_PlayerType == CIGModelPlayer.EPlayerType.WicketKeeper)
            {
                continue;
            }
            // The fielder is the CBowler component of the spawned prefab, stored as a CFielder.
            CFielder newFielder = ((GameObject)Instantiate(playerResourceRequest.asset)).GetComponent<CBowler>();
            newFielder.IGPlayer.m_iID = data.m_ModelPlayer.m_iID;
            newFielder.name = data.m_ModelPlayer.m_strPlayerName;
            // The second argument tells SetFielderData whether this team belongs to the user.
            teamData.SetFielderData(newFielder, CGameFSM.Instance.IsUserTeam(teamData));
            newFielder.IGPlayer.m_strPlayerName = newFielder.IGPlayer.m_strPlayerName;

            newFielder.m_Transform.parent = m_FielderHolder.transform;
            // List order follows the team data minus the keeper. That order decides which preset
            // slot each fielder takes in SetFielderPosition and what each AI FielderID index
            // refers to.
            ListOfFielder.Add(newFielder);
            ApplyShadowBasedOnTheStadiumMode(newFielder);
            // Waits a frame after each fielder, so creating the side is spread over several
            // frames.
            yield return null;
        }
        ResourceRequest FielderPositionDataSetRequest = Resources.LoadAsync("Data/AllFielderPositionData");
        yield return FielderPositionDataSetRequest;
        // FieldSetting is set only after every fielder exists, so SetFielderPosition must not run
        // before this coroutine completes.
        FieldSetting = (CFielderSetting)FielderPositionDataSetRequest.asset;
    }

    /// <summary>  
    /// This method destroys shadow based on the stadium mode. 
    /// </summary>
    /// <param name="a_Fielder">Model of the fielder</param>
    private void ApplyShadowBasedOnTheStadiumMode(CFielder a_Fielder)
    {
        // For stadium IDs 4 and 5 the realtime shadow is removed, and for every other stadium the
        // night shadow is removed. Either way the fielder keeps at most one of the two shadow
        // objects.
        if (CGameSettings.CurrentStadiumID == 4 || CGameSettings.CurrentStadiumID == 5)  
        {
            if (a_Fielder != null && a_Fielder.m_RealTimeShadowObject != null)
            {
                Destroy(a_Fielder.m_RealTimeShadowObject);
            }
        }
        else
        {
            if (a_Fielder != null && a_Fielder.m_NightShadowObject != null)
            {
                Destroy(a_Fielder.m_NightShadowObject);
            }
        }
    }

    /// <summary>
    /// This method destroys created avatars for fielders.
    /// </summary>
    override public void DestroyAvatar()
    {
        base.DestroyAvatar();

        // Fielders are stopped and destroyed after the base teardown.
        DestroyFielders();
    }

    void DestroyFielders()
    {
        // Reading the property creates the list if needed, so this test always passes and Clear
        // also runs on a handler that never spawned fielders.
        if (ListOfFielder != null)
        {
            foreach (CFielder _fielder in ListOfFielder)
            {
                // DoStop runs before the GameObject is queued for destruction, while the fielder
                // is still intact.
                _fielder.DoStop();
                Destroy(_fielder.gameObject);
            }
            // The list is cleared after the loop, because removing entries inside the foreach
            // would break the enumeration.
            ListOfFielder.Clear();
        }
    }

    /// <summary>
    /// This method loads fielder animations from xml.
    /// </summary>
    void LoadFielderAnimationsData()
    {
        if (itemXMLFile == null)
        {
            itemXMLFile = Resources.Load(CGameSettings.FielderAnimFilePath, typeof(TextAsset)) as TextAsset;
        }
        // The XML root must match List<FielderAnimationsData>. A successful load replaces the
        // whole list.
        var deSerializer = new XmlSerializer(typeof(List<FielderAnimationsData>));
        // read data file
        using (var reader = new System.IO.StringReader(itemXMLFile.text))
            m_listOfFielderAnimations = deSerializer.Deserialize(reader) as List<FielderAnimationsData>;
    }

    protected override void OnGameUpdate (float a_fDeltaTime)
    {
        // The FSM updates before the fielders in every frame. The late and fixed updates below
        // keep the same order.
        base.OnGameUpdate (a_fDeltaTime);
        if (m_FieldingFSM != null)
        {
            m_FieldingFSM.GameUpdate(a_fDeltaTime);
        }

        // Null entries are skipped, which includes fielders whose GameObject Unity has destroyed.
        if (m_listOfFielders != null)
        {
            foreach (CFielder _fielder in m_listOfFielders)
            {
                if (_fielder != null)
                {
                    _fielder.GameUpdate(a_fDeltaTime);
                }
            }
        }
    }

    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);
        if (m_FieldingFSM != null)
        {
            m_FieldingFSM.LateGameUpdate(a_fDeltaTime);
        }

        if (m_listOfFielders != null)
        {
            foreach (CFielder _fielder in m_listOfFielders)
            {
                if (_fielder != null)
                {
                    _fielder.LateGameUpdate(a_fDeltaTime);
                }
            }
        }
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);
        if (m_FieldingFSM != null)
        {
            m_FieldingFSM.FixGameUpdate(a_fDeltaTime);
        }

        if (m_listOfFielders != null)
        {
            foreach (CFielder _fielder in m_listOfFielders)
            {
                if (_fielder != null)
                {
                    _fielder.FixGameUpdate(a_fDeltaTime);
                }
            }
        }
    }

    protected override void OnStop () {
        base.OnStop ();
    }

    internal void ChangeStateTo(CFieldingState.StateEvents a_StateEvents)
    {
        // This overload leaves m_FieldingAIData as it was. Only the two-argument overload replaces
        // it.
        m_FieldingFSM.ChangeStateTo(a_StateEvents);
    }

    /// <summary>
    /// This method changes fielding state to the state which given in argument and sets fielding AI data .
    /// </summary>
    /// <param name="a_StateEvents">State to be changed</param>
    /// <param name="a_AIData">Fielding AI data</param>
    internal void ChangeStateTo(CFieldingState.StateEvents a_StateEvents, CFieldingAIData a_AIData)
    {
        // The AI data is stored, handed to the chosen fielder and turned into a catch time before
        // the FSM transitions. That way the state being entered already sees the new data and
        // m_CatchTime.
        SetFieldingAIData(a_AIData);
        m_FieldingFSM.ChangeStateTo(a_StateEvents, a_AIData);
    }
    /// <summary>
    /// This method sets fielding AI data.
    /// </summary>
    /// <param name="a_AIData">Fielding AI data.</param>
    private void SetFieldingAIData(CFieldingAIData a_AIData)
    {
        m_FieldingAIData = a_AIData;
        // FielderID is an index into ListOfFielder, not a player ID, so an index past the end of
        // the list throws here.
        CFielder _cFielder = ListOfFielder[m_FieldingAIData.FielderID];
        _cFielder.SetFieldingAIDataAndBallTransform(m_FieldingAIData, CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform);
        // Must follow the assignment above, because the catch-time choice reads FieldingAIData.
        SetCatchTimeOfAnimationFromXML();
    }

    /// <summary>
    /// This method returns catches frame position.
    /// </summary>
    /// <param name="a_AnimName">FielderAnimation String name</param>
    /// <returns>Vector3 position</returns>
    internal Vector3 GetCatchFramePosition(CAnimationEnums.FielderAnimation a_AnimName)
    {
        Vector3 _vector3 = Vector3.zero;
        // Returns the catch-frame vector of the first entry whose name matches the enum name, or
        // Vector3.zero if none matches. The animation list must already be loaded, or the foreach
        // throws.
        foreach (FielderAnimationsData data in m_listOfFielderAnimations)
        {
            if (data.m_animationName == a_AnimName.ToString())
            {
                _vector3 = data.m_CatchFrameVector;
                break;
            }
        }
        return _vector3;
    }

    /// <summary>
    /// This method returns catches frame.
    /// </summary>
    /// <param name="a_AnimName">FielderAnimation enum value name.</param>
    /// <returns>Frame value of the animation which defined by "FielderAnimation a_AnimName" argument </returns>
    internal int GetCatchFrame(CAnimationEnums.FielderAnimation a_AnimName)
    {
        int _ans = 0;
        // First matching entry wins. An animation missing from the XML gives frame 0, which
        // callers then treat as a zero-second lead.
        foreach (FielderAnimationsData data in m_listOfFielderAnimations)
        {
            if (data.m_animationName == a_AnimName.ToString())
            {
                _ans = data.m_CatchFrame;
                break;
            }
        }
        return _ans;
    }

    private void SetCatchTimeOfAnimationFromXML()
    {
        // Chooses the animation: fielder_catch_1 for a caught ball; otherwise
        // fielder_underarm_throw_pick when the collision point is within 30 units of the origin,
        // and fielder_pick_3 beyond that. For example, a collision point at (20, 0, 25) has
        // magnitude of about 32, so fielder_pick_3 is used. If no entry matches, m_CatchTime keeps
        // its previous value.
        foreach (FielderAnimationsData data in m_listOfFielderAnimations)
        {
            if (FieldingAIData.ISBallCatched)
            {
                if (data.m_animationName == CAnimationEnums.FielderAnimation.fielder_catch_1.ToString())
                {
                    // The float cast avoids integer division. Without it, any catch frame below
                    // the frame rate would give 0 seconds.
                    m_CatchTime = (data.m_CatchFrame/((float)CGameSettings.ANIMATION_FRAME_PER_SECOND));
                    break;
                }
            }
            else
            {
                if(FieldingAIData.CollisionPoint.magnitude <= 30f)
                {
                    if (data.m_animationName == CAnimationEnums.FielderAnimation.fielder_underarm_throw_pick.ToString())
                    {
                        m_CatchTime = (data.m_CatchFrame / ((float)CGameSettings.ANIMATION_FRAME_PER_SECOND));
                        break;
                    }
                }
                else
                {
                    if (data.m_animationName == CAnimationEnums.FielderAnimation.fielder_pick_3.ToString())
                    {
                        m_CatchTime = (data.m_CatchFrame / ((float)CGameSettings.ANIMATION_FRAME_PER_SECOND));
                        break;
                    }
                }
            }
        }
    }

    private void SetRunAnimationTransform()
    {
        // There is no break here, so if several entries are named fielder_run, the last one's
        // distance is kept.
        foreach (FielderAnimationsData data in m_listOfFielderAnimations)
        {
            if (data.m_animationName == CAnimationEnums.FielderAnimation.fielder_run.ToString())
            {
                m_TransformInRunAnimation = data.m_Distance;
            }
        }
    }

    /// <summary>
    /// This method returns catch time of animation.
    /// </summary>
    /// <returns>Time in seconds.</returns>
    public float GetCatchTimeOfAnimation()
    {
        return m_CatchTime;
    }

    /// <summary>
    /// This method returns transform in run animation.
    /// </summary>
    /// <returns></returns>
    public float GetTransformInRunAnimation()
    {
        return m_TransformInRunAnimation;
    }

    /// <summary>
    /// This method changes fielding position to next one. If we reach to limit it return to first one.
    /// </summary>
    internal void ChangeFieldingPositions()
    {
        // Walks 1 → 2 → 1. From the initial 5 it goes to 6, which is above 2, so it wraps straight
        // to 1.
        m_iFieldingID++;
        if (m_iFieldingID > 2)
        {
            m_iFieldingID = 1;
        }
    }

    /// <summary>
    /// This method sets the fielding position in array.
    /// </summary>
    public void SetPreviouseFieldingPosition()
    {
        // Remembered so that, during a power play, the search stops after one full lap if no other
        // power-play preset exists.
        int currIndex = m_ifieldsetID;
        bool breakFromLoop = false;
        while (!breakFromLoop)
        {
            // Steps backwards, wrapping from index 0 to the last preset. Outside a power play a
            // single step is taken. During one, stepping continues until a POWER_PLAY preset is
            // reached. For example, with four presets, the current index 0 and a power-play preset
            // only at index 2, the search visits 3 and then 2 and stops there.
            m_ifieldsetID--;
            if (m_ifieldsetID < 0)
            {
                m_ifieldsetID = FieldSetting.m_ListOfFieldingPresets.Count - 1;
            }
            if (CGameModuleHandler.Instance.IsPowerPlayOn())
            {
                if (IsPowerPlayFielding(m_ifieldsetID))
                {
                    // done
                    breakFromLoop = true;
                }

                if (m_ifieldsetID == currIndex)///here only supersub is there
                {
                    breakFromLoop = true;
                }
            }
            else
            {
                breakFromLoop = true;
            }
        }

        SetFielderPosition();
    }

    /// <summary>
    /// This method sets the fielding position in array. 
    /// </summary>
    public void SetNextFieldingPosition()
    {
        // Mirror of SetPreviouseFieldingPosition, stepping forwards and wrapping from the last
        // preset back to 0. During a power play, if the current preset is the only POWER_PLAY one,
        // the loop returns to the current index and stops there.
        int currIndex = m_ifieldsetID;
        bool breakFromLoop = false;
        while (!breakFromLoop)
        {
            m_ifieldsetID++;
            if (m_ifieldsetID >= FieldSetting.m_ListOfFieldingPresets.Count)
            {
                m_ifieldsetID = 0;
            }
           
            if (CGameModuleHandler.Instance.IsPowerPlayOn())
            {
                if (IsPowerPlayFielding(m_ifieldsetID))
                {
                    // done
                    breakFromLoop = true;
                }

                if (m_ifieldsetID == currIndex)///here only supersub is there
                {
                    breakFromLoop = true;
                }
            }
            else
            {
                breakFromLoop = true;
            }
        }

        SetFielderPosition();
    }

    /// <summary>
    /// This method sets the fielders position according to the fielding position list.
    /// Geting the series of fielder position from the list and apply on each fielder.
    /// </summary>
    public void SetFielderPosition()
    {
        // With no fielders there is nothing to place or rotate.
        if (ListOfFielder.Count == 0)
        {
            return;
        }
        // m_ifieldsetID must be a valid preset index. A null preset skips placement, but the
        // existing positions are still turned to face the stumps below.
        if (FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID] != null)
        {
            // Right-handed stance is the default when there is no striker.
            CPlayerModel.EPlayerHandness playerbatStance = CPlayerModel.EPlayerHandness.Right;
            if (CGameModuleHandler.Instance.GetStriker() != null)
            {
                playerbatStance = CGameModuleHandler.Instance.GetStriker().IGPlayer.PlayerModelDetail.BattingHand;
            }

            if (playerbatStance == CPlayerModel.EPlayerHandness.Right)
            {
                // List slots 0 to 8 take preset positions 1 to 9. Fielders added later, such as
                // the bowler or keeper, sit beyond slot 8 and are not moved, but they are still
                // rotated below. GetFielderPosition also writes the slot's name into each
                // fielder's m_PositionName.
                if (ListOfFielder.Count > 0 && (ListOfFielder[0] != null))
                {
                    ListOfFielder[0].transform.position = FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition1, out ListOfFielder[0].m_PositionName);
                }
                if (ListOfFielder.Count > 1 && (ListOfFielder[1] != null))
                {
                    ListOfFielder[1].transform.position = FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition2, out ListOfFielder[1].m_PositionName);
                }
                if (ListOfFielder.Count > 2 && (ListOfFielder[2] != null))
                {
                    ListOfFielder[2].transform.position = FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition3, out ListOfFielder[2].m_PositionName);
                }
                if (ListOfFielder.Count > 3 && (ListOfFielder[3] != null))
                {
                    ListOfFielder[3].transform.position = FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition4, out ListOfFielder[3].m_PositionName);
                }
                if (ListOfFielder.Count > 4 && (ListOfFielder[4] != null))
                {
                    ListOfFielder[4].transform.position = FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition5, out ListOfFielder[4].m_PositionName);
                }
                if (ListOfFielder.Count > 5 && (ListOfFielder[5] != null))
                {
                    ListOfFielder[5].transform.position = FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition6, out ListOfFielder[5].m_PositionName);
                }
                if (ListOfFielder.Count > 6 && (ListOfFielder[6] != null))
                {
                    ListOfFielder[6].transform.position = FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition7, out ListOfFielder[6].m_PositionName);
                }
                if (ListOfFielder.Count > 7 && (ListOfFielder[7] != null))
                {
                    ListOfFielder[7].transform.position = FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition8, out ListOfFielder[7].m_PositionName);
                }
                if (ListOfFielder.Count > 8 && (ListOfFielder[8] != null))
                {
                    ListOfFielder[8].transform.position = FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition9, out ListOfFielder[8].m_PositionName);
                }
            }
            else
            {
                // For a non-right-handed striker the same preset slots are used, mirrored across x
                // = 0.
                if (ListOfFielder.Count > 0 && (ListOfFielder[0] != null))
                {
                    ListOfFielder[0].transform.position = getMirroredFielderPosition(FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition1, out ListOfFielder[0].m_PositionName));
                }
                if (ListOfFielder.Count > 1 && (ListOfFielder[1] != null))
                {
                    ListOfFielder[1].transform.position = getMirroredFielderPosition(FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition2, out ListOfFielder[1].m_PositionName));
                }
                if (ListOfFielder.Count > 2 && (ListOfFielder[2] != null))
                {
                    ListOfFielder[2].transform.position = getMirroredFielderPosition(FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition3, out ListOfFielder[2].m_PositionName));
                }
                if (ListOfFielder.Count > 3 && (ListOfFielder[3] != null))
                {
                    ListOfFielder[3].transform.position = getMirroredFielderPosition(FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition4, out ListOfFielder[3].m_PositionName));
                }
                if (ListOfFielder.Count > 4 && (ListOfFielder[4] != null))
                {
                    ListOfFielder[4].transform.position = getMirroredFielderPosition(FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition5, out ListOfFielder[4].m_PositionName));
                }
                if (ListOfFielder.Count > 5 && (ListOfFielder[5] != null))
                {
                    ListOfFielder[5].transform.position = getMirroredFielderPosition(FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition6, out ListOfFielder[5].m_PositionName));
                }
                if (ListOfFielder.Count > 6 && (ListOfFielder[6] != null))
                {
                    ListOfFielder[6].transform.position = getMirroredFielderPosition(FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition7, out ListOfFielder[6].m_PositionName));
                }
                if (ListOfFielder.Count > 7 && (ListOfFielder[7] != null))
                {
                    ListOfFielder[7].transform.position = getMirroredFielderPosition(FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition8, out ListOfFielder[7].m_PositionName));
                }
                if (ListOfFielder.Count > 8 && (ListOfFielder[8] != null))
                {
                    ListOfFielder[8].transform.position = getMirroredFielderPosition(FieldSetting.GetFielderPosition(FieldSetting.m_ListOfFieldingPresets[m_ifieldsetID].m_FielderPosition9, out ListOfFielder[8].m_PositionName));
                }
            }
        }
        // Every fielder turns to face the striker's stumps with only its yaw kept. For example, a
        // fielder at (10, 0, 0) with the stumps at (0, 0, 10) looks along (-10, 0, 10), which is a
        // yaw of 315 degrees.
        Vector3 _vectorLookAt = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position;
        foreach (CFielder _fielder in ListOfFielder)
        {
            if (_fielder != null)
            {
                Vector3 _lookDir = Quaternion.LookRotation((_vectorLookAt - _fielder.m_Transform.position)).eulerAngles;
                // Zeroing pitch and roll keeps the fielder upright even when the stumps sit at a
                // different height.
                _lookDir.x = 0;
                _lookDir.z = 0;

                _fielder.m_Transform.rotation = Quaternion.Euler(_lookDir);
                // The inside-circle flag is refreshed after every reposition, so it always matches
                // the current placement.
                _fielder.m_IsInsideCircle = IsFielderInsideCircle(_fielder.m_Transform.position);
            }
        }
    }

    public List<Transform> getFieldersTransform()
    {
        // Builds a new list on each call, in ListOfFielder order, so index i matches fielder i.
        List<Transform> fielderTransform = new List<Transform>();

        for (int i = 0; i < ListOfFielder.Count; i++)
        {
            fielderTransform.Add(ListOfFielder[i].transform);
        }
        return fielderTransform;
    }
    private Vector3 getMirroredFielderPosition(Vector3 pos)
    {
        // Reflects across the x = 0 plane. For example, (12, 0, 30) becomes (-12, 0, 30).
        return new Vector3(-pos.x, pos.y, pos.z);
    }
    private bool IsFielderInsideCircle(Vector3 a_PlayerPos)
    {
        Vector3 _tempStrikerEndStumpPos = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position;
        Vector3 _nonStrikerEndStumpPos = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform.position;
        bool _isInsideCircle = false;

        // For Straight Boundary...
        float distance;
        // The field is split by z. Beyond the striker stumps, and behind the non-striker stumps,
        // the test is a 27-unit distance from those stumps. Between them it is |x| ≤ 27. For
        // example, with the stumps at z = 10 and z = -10, a fielder at (20, 0, 5) falls in the
        // middle band and counts as inside because 20 ≤ 27.
        if (a_PlayerPos.z > _tempStrikerEndStumpPos.z)
        {
            distance = Vector3.Distance(a_PlayerPos, _tempStrikerEndStumpPos);
            if (distance <= 27f)
            {
                _isInsideCircle = true;
            }
            else
            {
                _isInsideCircle = false;
            }
        }
        else if (a_PlayerPos.z < _nonStrikerEndStumpPos.z)
        {
            distance = Vector3.Distance(a_PlayerPos, _nonStrikerEndStumpPos);
            if (distance <= 27f)
            {
                _isInsideCircle = true;
            }
            else
            {
                _isInsideCircle = false;
            }
        }
        else
        {
            distance = Mathf.Abs(a_PlayerPos.x);
            if (distance <= 27f)
            {
                _isInsideCircle = true;
            }
            else
            {
                _isInsideCircle = false;
            }
        }
        return _isInsideCircle;
    }
    public bool IsPowerPlayFielding(int a_ifieldsetID)
    {
        // a_ifieldsetID must be a valid index into the preset list.
        if (FieldSetting.m_ListOfFieldingPresets[a_ifieldsetID].m_FieldingPresetType == CFieldingPreset.EFieldingPresetType.POWER_PLAY)
        {           
            return true;
        }
        return false;
    }

    /// <summary>
    /// This method external fielder initiate and return reference
    /// </summary>
    public CFielderSetting FieldSetting
    {
        get
        { 
            return m_fieldSetting;
        }
        set
        {
            m_fieldSetting = value;
        }
    }

    /// <summary>
    /// This method resets field position. It is being called when a game end and start a new game.
    /// Reseting field position is mead to locate the fielders  to their original place defined in xml..
    /// </summary>
    public void ResetFielderPositions()
    {
        // Re-applies the current preset index. It does not go back to preset 0.
        SetFielderPosition();
    }

    /// <summary>
    /// This method stop all fielders look at ball.
    /// </summary>
    internal void StopFieldersLookAtBall()
    {
        foreach (CFielder _fielder in ListOfFielder)
        {
            // Every list entry is dereferenced here, so the list must not contain null entries.
            _fielder.StopLookSmoothlyAtBall();
        }
    }

    /// <summary>
    /// This method sets the shot velocity , indirection and elevation of the ball to the simulator.
    /// </summary>
    internal void GetBallValuesInSimulationForFieldingAI(CProjectileDataWithDirectionElevation a_shot)
    {
        // The wicketkeeper is added through the game module handler before the AI starts, so it is
        // available when the AI chooses a fielder.
        CGameModuleHandler.Instance.AddWicketKeeperToFieldingList();

        // The non-zero second argument is used only during the listed tutorial steps. After the
        // tutorial, or in any other step, 0 is passed. Every call in this method passes false as
        // the third argument.
        if (CGameFSM.Instance.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete)
        {
            if (((CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete)) ||
                (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingFirstRun, CFTUEManager.eFTUEStateStatus.Executing))))
            {
                // Make the ball go till boundary in FTUE on Rotation shot ( Change more from Normal)
                FieldingAI.StartAICalculations(a_shot, 5f, false);
            }
            else if (((CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete)) ||
                (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingFirstRunSecondTime, CFTUEManager.eFTUEStateStatus.Executing))))
            {
                // Make the ball go till boundary in FTUE on Stoke Shot ( Change more from Normal)
                FieldingAI.StartAICalculations(a_shot, 3.5f, false);
            }
            else
            {
                FieldingAI.StartAICalculations(a_shot,0f,false);// Default 
            }
        }
        else
        {
            FieldingAI.StartAICalculations(a_shot,0f,false);// Default 
        }
    }

    /// <summary>
    /// This method sets the shot velocity , indirection and elevation of the ball to the simulator when Wicketkeeper misses the ball.
    /// </summary>
    internal void GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall()
    {
        CGameModuleHandler.Instance.AddWicketKeeperToFieldingList();
        // The keeper-miss path passes no shot and true as the third argument, unlike
        // GetBallValuesInSimulationForFieldingAI.
        FieldingAI.StartAICalculations(null,0f, true);
    }

    /// <summary>
    /// This method creates a dummy ball and initialize it.
    /// </summary>
    /// <returns>Instance of Gameobject</returns>
    public GameObject CreateDummyBall()
    {
        if(dummyBall != null)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old instance lingers
            // until then while the new one already exists.
            Destroy(dummyBall);
        }

        dummyBall = (GameObject)Instantiate(Resources.Load("dummyBall"));
        // Layer 9 and a fresh CFieldingAI component are set up before the ball is returned to the
        // caller.
        dummyBall.layer = 9;
        dummyBall.AddComponent<CFieldingAI>();

        return dummyBall;
    }

    /// <summary>
    /// This method plays an animation on fielders.
    /// </summary>
    /// <param name="a_FielderAnimation">Animation to be played</param>
    /// <param name="a_FielderIDs">Array of players</param> 
    internal void PlayFielderAnimation(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs)
    {
        // The IDs are ListOfFielder indices. A bad index throws inside the try and is logged, and
        // the remaining fielders still play. The list itself must not be null, because the foreach
        // sits outside the try.
        foreach (int _fielderId in a_FielderIDs)
        {
            try
            {
                ListOfFielder[_fielderId].PlayAnimation(a_FielderAnimation);
            }
            catch (System.Exception ex)
            {
                DebugUtils.Error(" PlayFielderAnimation ::::  " + ex);
            }
        }
    }

    /// <summary>
    /// This method Play an animation on Fielder with speed
    /// </summary>
    /// <param name="a_FielderAnimation">animation name</param>
    /// <param name="a_FielderIDs">Array of fielders IDS</param>
    /// <param name="a_Speed">Animation speed value</param>
    internal void PlayFielderAnimation(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs, float a_Speed)
    {
        // Unlike the overload above, a null ID list is tolerated and nothing plays.
        if (a_FielderIDs == null)
        {
            return;
        }
        foreach (int _fielderId in a_FielderIDs)
        {
            try
            {
                ListOfFielder[_fielderId].PlayAnimationWithSpeed(a_FielderAnimation, a_Speed);
            }
            catch (System.Exception ex)
            {
                DebugUtils.Error(" PlayFielderAnimation ::::  " + ex);
            }
        }
    }

    internal void PlayFielderAnimationInAnimator(int a_hashvalue, List<int> a_FielderIDs)
    {
        // Same index semantics as PlayFielderAnimation, but failures are logged as warnings and
        // null list entries are skipped. The hash is passed straight to each fielder.
        if (a_FielderIDs != null)
        {
            foreach (int _fielderId in a_FielderIDs)
            {
                try
                {
                    if (ListOfFielder[_fielderId] != null)
                    {
                        ListOfFielder[_fielderId].PlayAnimationInAnimator(a_hashvalue);
                    }
                }
                catch (System.Exception ex)
                {
                    DebugUtils.Warning(" PlayFielderAnimation ::::  " + ex);
                }
            }
        }
    }

    /// <summary>
    /// This method returns fielding state which is previous state of fielding state.
    /// </summary>
    /// <returns>Fielding state</returns>
    public CFieldingState GetPreviousFieldingState()
    {
        // Returns whatever the FSM reports as its previous state.
        return m_FieldingFSM.PreviousState;
    }

    /// <summary>
    /// This method adds bowler to fielding list.
    /// </summary>
    /// <param name="cBowler">Bowler reference</param>  
    internal void AddBowlerToFieldingList(CBowler cBowler)
    {
        // Appending keeps every earlier index stable. Indices shift only when a fielder is
        // removed.
        ListOfFielder.Add(cBowler);
    }

    /// <summary>
    /// This method removes bowler from fielding list. 
    /// </summary>
    /// <param name="aBowlerID">Bowler id</param>
    /// <returns></returns>
    internal GameObject RemoveBowlerFromList(int aBowlerID)
    {
        DebugUtils.Log("aBowlerID -- " + aBowlerID);
        // Matches on the player ID rather than the list index. The first fielder with that ID is
        // removed and its GameObject is returned to the caller, or null if there is no match.
        // Removing it shifts every later index down by one.
        CFielder fielder = ListOfFielder.FirstOrDefault(fielder1 => fielder1.IGPlayer.m_iID == aBowlerID);
        if (fielder != null || fielder != null)
        {
            DebugUtils.Log("ID -- " + fielder.m_IGPlayer.m_iID);

            ListOfFielder.Remove(fielder);
            return fielder.gameObject;
        }
        return null;
    }

    /// <summary>
    /// This method adds wicketkeeper to fielding list. 
    /// </summary>
    internal void AddWicketKeeperToFieldingList()
    {
        // List.Add does not check for duplicates, so each call appends another reference to the
        // keeper.
        ListOfFielder.Add(CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper);
    }

    /// <summary>
    /// This method removes wicketkeeper from listoffielders.
    /// </summary>
    /// <param name="aWicketKeeperID">Wicketkeeper id. </param>
    /// <returns></returns>
    internal GameObject RemoveWicketKeeperFromList(int aWicketKeeperID)
    {
        // Removes only the first entry with this player ID and hands back its GameObject.
        CFielder fielder = ListOfFielder.FirstOrDefault(fielder1 => fielder1.IGPlayer.m_iID == aWicketKeeperID);
        if (fielder != null || fielder != null)
        {
            ListOfFielder.Remove(fielder);
            return fielder.gameObject;
        }
        return null;
    }

    /// <summary>
    /// This method returns true if wicketkeeper is in fielding list else returns false. 
    /// </summary>
    /// <returns></returns>
    internal bool IsWicketKeeperFielding()
    {
        // Compares player IDs because the keeper can be any list index. m_FieldingAIData must
        // already be set and its FielderID must be in range.
        CFielder _cFielder = ListOfFielder[m_FieldingAIData.FielderID];

        if (_cFielder.IGPlayer.m_iID == CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.IGPlayer.m_iID)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// This method sets field setting to defensive position. 
    /// </summary>
    /// <param name="eBowlerType">Bowler type </param>
	internal void SetFieldSettingToDefence(CIGModelPlayer.EBowlerType eBowlerType)
	{
		// FieldSetting picks the preset for the bowler type. Its position in the preset list
		// becomes the active index, and the fielders are then moved to it.
		m_ifieldsetID = FieldSetting.GetIndexInListForPreset(FieldSetting.SetFieldSettingToDefence(eBowlerType));
        SetFielderPosition();
    }

    /// <summary>
    /// This method sets field setting to Attacking position. 
    /// </summary> 
    /// <param name="eBowlerType">Bowler type POSITIVE/NEGATIVE </param>
	internal void SetFieldSettingToAttacking(CIGModelPlayer.EBowlerType eBowlerType)
	{
		m_ifieldsetID = FieldSetting.GetIndexInListForPreset(FieldSetting.SetFieldSettingToAttacking(eBowlerType));
        SetFielderPosition();
    }

    /// <summary>
    /// This method sets field setting to PowerPlay position. 
    /// </summary>
    /// <param name="eBowlerType">Bowler type POSITIVE/NEGATIVE/SPIN OFF/SPIN LEG</param>
	internal void SetFieldSettingForPowerPlay(CIGModelPlayer.EBowlerType eBowlerType)
	{
		m_ifieldsetID = FieldSetting.GetIndexInListForPreset(FieldSetting.SetFieldSettingForPowerPlay(eBowlerType));
        SetFielderPosition();
    }

    /// <summary>
    /// This method returns normalised fielder running speed. This speed applied on fielder translation animation.
    /// </summary>
    /// <param name="speed">Speed value</param>
    /// <returns></returns>
    internal float GetNormalisedFielderRunningSpeed(float speed)
    {
        // The stat range 30 to 150 is the input range and the speed range 7 to 11 the output range
        // passed to CUtilities.NormaliseInRange.
        float _normalisedSpeed = CUtilities.NormaliseInRange(speed, m_minimumRunningSpeedInStat, m_maximumRunningSpeedInStat, m_minimumRunningSpeed, m_maximumRunningSpeed);
        return _normalisedSpeed;
    }

    /// <summary>
    /// This method returns normalised fielder running animation speed. This speed applied on run animation play back speed.
    /// </summary>
    /// <param name="transform_speed">Running speed. </param>
    /// <returns>Speed</returns>
    internal float GetNormalisedFielderRunningAnimationSpeed(float transform_speed)
    {
        // Maps a transform speed in the 7 to 11 range onto an animation playback rate between 1
        // and 1.3, so faster runners play the run cycle faster.
        float _normalisedAnimationSpeed = CUtilities.NormaliseInRange(transform_speed, m_minimumRunningSpeed, m_maximumRunningSpeed, 1f, 1.3f);
        return _normalisedAnimationSpeed;
    }

    /// <summary>
    /// This method Sets the time when ball will reach the non striker end fielder for stumping.
    /// Based on this _Time, the NonStriker End Fielder for Stumping will be Invoked to play stumping Animation.
    /// </summary>
    /// <param name="a_Time">Time</param>
    internal void SetBallThrowTimeToReachNonStrikerEndFielder(float a_Time)
    {
        // The time is stored even when no fielder is assigned. In that case nothing is scheduled.
        m_TimeForBallToReachNonStrikerEndFielder = a_Time;
        if (m_FielderGoingToNonStrikerStumpsForStumping != null)
        {
            int stumpingFrame;
            // The back or front stumping animation is chosen from the hit area in CGameSettings,
            // and its catch frame sets the lead time.
            if (CGameSettings.m_NonStrikerStumpingBallHitArea == CGameSettings.ENonStrikerStumpingBallHitArea.BackArea)
            {
                stumpingFrame = CGameFSM.ModuleHandler.GetCatchFrame(CAnimationEnums.FielderAnimation.fielder_stumping_back);
            }
            else
            {
                stumpingFrame = CGameFSM.ModuleHandler.GetCatchFrame(CAnimationEnums.FielderAnimation.fielder_stumping_front);
            }

            // The animation starts early by the time it takes to reach its catch frame, so that
            // frame coincides with the ball's arrival. For example, a ball arriving in 1.2 s and a
            // catch frame of 18 at 30 frames per second (0.6 s) schedule the start at 0.6 s.
            float _time = m_TimeForBallToReachNonStrikerEndFielder - stumpingFrame / (float)CGameSettings.ANIMATION_FRAME_PER_SECOND;

            // If the ball arrives before the animation could reach its catch frame, the animation
            // starts at once instead of being scheduled.
            if (_time <= 0f)
            {
                InvokePlayFielderNonStrikerStumpingAnimation();
            }
            else
            {
                // Invoke resolves the method by its string name, so renaming the target method
                // stops it being called. CancelNonStrikerStumpingInvokes cancels it by the same
                // name.
                Invoke("InvokePlayFielderNonStrikerStumpingAnimation", _time);
            }
        }
    }

    /// <summary>
    /// This method Sets the time when ball will reach the Striker End fielder for stumping.
    /// Based on this _Time, the striker End fielder for Stumping will be Invoked to play stumping Animation.
    /// </summary>
    /// <param name="a_Time">Time in sec</param>
    internal void SetBallThrowTimeToReachStrikerEndFielder(float a_Time)
    {
        m_TimeForBallToReachStrikerEndFielder = a_Time;
        if (m_FielderGoingToStrikerStumpsForStumping != null)
        {
            int stumpingFrame;
            // Same timing rule as the non-striker end, using the striker-end hit area setting.
            if (CGameSettings.m_StrikerStumpingBallHitArea == CGameSettings.ENonStrikerStumpingBallHitArea.BackArea)
            {
                stumpingFrame = CGameFSM.ModuleHandler.GetCatchFrame(CAnimationEnums.FielderAnimation.fielder_stumping_back);
            }
            else
            {
                stumpingFrame = CGameFSM.ModuleHandler.GetCatchFrame(CAnimationEnums.FielderAnimation.fielder_stumping_front);
            }

            float _time = m_TimeForBallToReachStrikerEndFielder - stumpingFrame / (float)CGameSettings.ANIMATION_FRAME_PER_SECOND;


            if (_time <= 0f)
            {
                InvokePlayFielderStrikerEndStumpingAnimation();
            }
            else
            {
                // This call is scheduled on this handler, and CancelNonStrikerStumpingInvokes
                // cancels it by name.
                Invoke("InvokePlayFielderStrikerEndStumpingAnimation", _time);
            }
        }
    }

    /// <summary>
    /// This method is processed when the ball reaches the nonStrikerEnd  creases to play Stumping Animation on the Fielder
    /// </summary>
    private void InvokePlayFielderNonStrikerStumpingAnimation()
    {
        // Reads the field when the Invoke fires, not when it was scheduled.
        m_FielderGoingToNonStrikerStumpsForStumping.StartStumping();
    }

    /// <summary>
    /// This method is processed when the ball reaches the Striker End creases to play Stumping Animation on the Fielder 
    /// </summary>
    private void InvokePlayFielderStrikerEndStumpingAnimation()
    {
        m_FielderGoingToStrikerStumpsForStumping.StartStumping();
    }    

    /// <summary>
    /// This method sends the Bowler to the nonStrikerEnd for stumping
    /// </summary>
    public void SendBowlerToNonStrikerStumps(CFieldingAIData a_FieldingAIData)
    {
        CBowler _bowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
        // The bowler goes to the non-striker end only if it is not already the active or nearby
        // fielder. Otherwise no fielder is sent to that end.
        if (!IsFielderInvolvedInFielding(_bowler))
        {
            m_FielderGoingToNonStrikerStumpsForStumping = _bowler;
            if (m_FielderGoingToNonStrikerStumpsForStumping != null)
            {
                Vector3 pos = CGameSettings.m_NonStrikerEndCreasePosition;
                if (CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps != null)
                {
                    pos = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform.position;
                }
                // The target point is 1.4 units along +z from the non-striker stumps, or from the
                // configured crease position when those stumps are missing. It is written to a
                // shared CFieldingSetting field before the fielder is sent.
                CFieldingSetting.m_FielderNonStrikerEndStumpingPosition = new Vector3(pos.x, pos.y, pos.z + 1.4f);
                m_FielderGoingToNonStrikerStumpsForStumping.SendFielderToStumpsForStumping(EStumpingPosition.NON_STRIKER_END);
            }
        }
    }

    /// <summary>
    /// This method sends the fielder to the StrikerEnd for stumping
    /// </summary>  
    public void SendFielderToStrikerStumps(CFieldingAIData a_FieldingAIData)
    {
        // The nearest eligible fielder is used. If none qualifies, no one is sent and the
        // striker-end reference keeps its previous value.
        CFielder _fielder = GetFielderNearToStrikerStumps();

        if (_fielder != null)
        {
            m_FielderGoingToStrikerStumpsForStumping = _fielder;

            Vector3 pos = CGameSettings.m_StrikerEndCreasePosition;
            if (CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps != null && CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform != null)
            {
                pos = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position;
            }

            // Same 1.4-unit +z offset as the non-striker end, applied to the striker stumps or the
            // striker crease position.
            CFieldingSetting.m_FielderStrikerEndStumpingPosition = new Vector3(pos.x, pos.y, pos.z + 1.4f);
            m_FielderGoingToStrikerStumpsForStumping.SendFielderToStumpsForStumping(EStumpingPosition.STRIKER_END);
        }
    }

    /// <summary>
    /// This method returns true if the Fielder is involved in Fielding
    /// </summary>
    /// <param name="a_Fielder"></param>
    /// <returns></returns>
    private bool IsFielderInvolvedInFielding(CFielder a_Fielder)
    {
        // First checks the fielder named by CGameSettings.CurrentFielderId, comparing player IDs
        // so list order does not matter.
        CFielder _cFielder = GetFielderByiID(CGameSettings.CurrentFielderId);
        if (a_Fielder != null && _cFielder != null && a_Fielder.IGPlayer.m_iID == _cFielder.IGPlayer.m_iID)
        {                                  
            return true;
        }

        // Each nearest-fielder entry is parsed from its string form into a ListOfFielder index,
        // and that index's player ID is compared. m_FieldingAIData must be set.
        for (int i = 0; i < m_FieldingAIData.NearestFieldersList.Count; i++)
        {
            int _fielderFromSyncroList = int.Parse(m_FieldingAIData.NearestFieldersList.GetByIndex(i).ToString());
            int _FielderID = ListOfFielder[_fielderFromSyncroList].IGPlayer.m_iID;
            if (a_Fielder != null && a_Fielder.IGPlayer.m_iID == _FielderID)
            {
                return true;
            }
        }

        return false;                  
    }

    /// <summary>
    /// This method returns the Fielder near to the Striker Stumps other than the Boller or the Fielders averlved in fielding
    /// </summary>
    /// <returns></returns>
    private CFielder GetFielderNearToStrikerStumps()
    {
        CFielder _FielderNearStumps = null;
        float _MinmumDistanceForStumping = -1f;
        int i = 0;
        if (ListOfFielder == null)
        {
            return null;
        }
        // Null fielders, the bowler and any fielder already involved in the play are excluded
        // before distances are measured.
        foreach (CFielder _fielder in ListOfFielder)
        {
            if (_fielder == null)
            {
                continue;
            }

            if (((CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler != null) && (_fielder.IGPlayer.m_iID == CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_iID)) ||
              (IsFielderInvolvedInFielding(_fielder))
              )
            {
                continue;
            }

            Vector3 _pos = CGameSettings.m_StrikerEndCreasePosition;
            if (CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps != null && CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform != null)
            {
                _pos = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position;
            }

            Vector3 _fielderDist = _fielder.transform.position - _pos;
            // Height is ignored, so only ground distance to the stumps counts.
            _fielderDist.y = 0f;
            // i counts only eligible fielders, because the skips continue before it increments, so
            // the first eligible fielder seeds the minimum. For example, ground distances of 12, 8
            // and 15 select the second fielder. On a tie the earlier fielder is kept, because the
            // comparison is strict.
            if (i == 0)
            {
                _MinmumDistanceForStumping = _fielderDist.magnitude;
                _FielderNearStumps = _fielder;
            }
            if (_fielderDist.magnitude < _MinmumDistanceForStumping)
            {
                _MinmumDistanceForStumping = _fielderDist.magnitude;
                _FielderNearStumps = _fielder;
            }
            i++;
        }
        return _FielderNearStumps;
    }
    
    
    
    /// <summary>
    /// This method cancel the NonStriker End Invoke if a run is taking place
    /// </summary>
    public void CancelNonStrikerStumpingInvokes()
    {
        // Both ends are handled. Each stumping fielder stops moving, and plays slow-down if no
        // fielder is available at its end, or idle if one is. CancelInvoke with no name cancels
        // every pending Invoke on that fielder.
        if (m_FielderGoingToNonStrikerStumpsForStumping != null)
        {
            m_FielderGoingToNonStrikerStumpsForStumping.m_MoveFielderToNonStrikerEndForStumping = false;
            if (!CGameSettings.m_IsFielderAvailableAtNonStrikerEndForStumping)
            {
                m_FielderGoingToNonStrikerStumpsForStumping.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
            }
            else
            {
                m_FielderGoingToNonStrikerStumpsForStumping.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_idle);
            }
            m_FielderGoingToNonStrikerStumpsForStumping.CancelInvoke();
        }
        if (m_FielderGoingToStrikerStumpsForStumping != null)
        {
            m_FielderGoingToStrikerStumpsForStumping.m_MoveFielderToNonStrikerEndForStumping = false;
            if (!CGameSettings.m_IsFielderAvailableAtStrikerEndForStumping)
            {
                m_FielderGoingToStrikerStumpsForStumping.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
            }
            else
            {
                m_FielderGoingToStrikerStumpsForStumping.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_idle);
            }
            m_FielderGoingToStrikerStumpsForStumping.CancelInvoke();
        }

        // Cancels any stumping animations this handler has scheduled at either end.
        CancelInvoke("InvokePlayFielderNonStrikerStumpingAnimation");
        CancelInvoke("InvokePlayFielderStrikerEndStumpingAnimation");
        // Clearing both references afterwards makes later SetBallThrowTime calls schedule nothing
        // until new fielders are sent.
        m_FielderGoingToStrikerStumpsForStumping = null;
        m_FielderGoingToNonStrikerStumpsForStumping = null;
    }

    internal void PutFieldersNotFieldingInIdleAndMakeThemLookAtTheBall(CFieldingAIData a_FieldingAIData)
    {
        // Every fielder outside the play goes idle and turns smoothly to watch the ball.
        List<CFielder> _FieldersNotFielding = GetFieldersNotInvolvedInFieldingOrStumping(a_FieldingAIData);
        foreach (CFielder _fielder in _FieldersNotFielding)
        {
            _fielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_idle);
            _fielder.LookSmoothlyAtBall(CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform);
        }
    }

    private List<CFielder> GetFieldersNotInvolvedInFieldingOrStumping(CFieldingAIData a_FieldingAIData)
    {
        // Works on a copy of the list, so indexing by the AI's IDs matches ListOfFielder at the
        // moment of the call.
        List<CFielder> _AllListOfFielders = new List<CFielder>(ListOfFielder);
        List<CFielder> _FieldersInvolvedInFielding = new List<CFielder>();
        CBowler _bowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
        if (_bowler != null)
        {
            _FieldersInvolvedInFielding.Add(_bowler);
        }

        if (m_FielderGoingToStrikerStumpsForStumping != null)
        {
            _FieldersInvolvedInFielding.Add(m_FielderGoingToStrikerStumpsForStumping);
        }

        if (m_FielderGoingToNonStrikerStumpsForStumping != null)
        {
            _FieldersInvolvedInFielding.Add(m_FielderGoingToNonStrikerStumpsForStumping);
        }

        // The AI's chosen fielder and its nearest fielders are excluded by index, while the bowler
        // and the stumping fielders are excluded by reference. An out-of-range index throws.
        int _FielderIDInvolvingInfielding = a_FieldingAIData.FielderID;
        _FieldersInvolvedInFielding.Add(_AllListOfFielders[_FielderIDInvolvingInfielding]);
        foreach (int _fielderID in a_FieldingAIData.NearestFieldersList.Values)
        {
            _FieldersInvolvedInFielding.Add(_AllListOfFielders[_fielderID]);
        }

        List<CFielder> _ResultantFielders = new List<CFielder>();

        foreach (CFielder _fielder in _AllListOfFielders)
        {
            // Membership is tested by reference, so a fielder listed twice is still excluded only
            // once, and the original list order is kept.
            if (_FieldersInvolvedInFielding.Contains(_fielder) == false)
            {
                _ResultantFielders.Add(_fielder);
            }
        }

        return _ResultantFielders;
    }

    /// <summary>
    /// This method sends all the fielders to Idle State After a ball is missed by Batsman and ball hits the boundary
    /// </summary>
    internal void SendFieldersToIdleStateAfterMissBall()
    {
        foreach (CFielder _fielder in ListOfFielder)
        {
            // Unity's implicit bool is false for both null and destroyed fielders, so those are
            // skipped.
            if (_fielder)
            {
                _fielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_idle);
            }
        }
    }

    /// <summary>
    /// This method decides if the shoukld throw the ball from the feild and Try for a Stumping
    /// </summary>
    /// <param name="a_Fielder"></param>
    internal void setThrowPosition(CFielder a_Fielder)
    {
        // Takes the initial target from getThrowPosition and then falls back when no one is ready
        // at that end.
        CGameSettings.m_eThrowAt = getThrowPosition(a_Fielder);

        // If the keeper is not waiting for the throw and no fielder is ready at the striker end,
        // the throw goes to the bowler's end when a fielder is ready there. Otherwise it becomes a
        // direct hit at the striker end.
        if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand)
        {
            if (CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeperFSM.CurrentState.StateEvent != CWicketKeeperState.EStateEvents.WicketKeeperWaitForThrowState)
            {
                if (CGameSettings.m_IsFielderAvailableAtStrikerEndForStumping == false)
                {
                    if (CGameSettings.m_IsFielderAvailableAtNonStrikerEndForStumping == true)
                    {
                        CGameSettings.m_eThrowAt = CGameSettings.EFielderThrowAtEnd.BowlerEndInHand;
                    }
                    else
                    {
                        CGameSettings.m_eThrowAt = CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit;
                    }
                }
            }
        }

        // A bowler-end throw with no fielder at the non-striker end goes to the keeper if the
        // keeper is waiting, otherwise it becomes a direct hit at the non-striker stumps.
        if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.BowlerEndInHand)
        {
            if (CGameSettings.m_IsFielderAvailableAtNonStrikerEndForStumping == false)
            {
                if (CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeperFSM.CurrentState.StateEvent == CWicketKeeperState.EStateEvents.WicketKeeperWaitForThrowState)
                {
                    CGameSettings.m_eThrowAt = CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand;
                }
                else
                {
                    CGameSettings.m_eThrowAt = CGameSettings.EFielderThrowAtEnd.NonStrikerEndDirectHit;
                }
            }
        }

        DebugUtils.Log("After If Stumping Guy is Ready Checked : setThrowPosition : CGameSettings.m_eThrowAt = " + CGameSettings.m_eThrowAt, 9, DebugCategory.ALL);
    }

    /// <summary>
    /// This metohod Gets the Target Transform on which the Fielder will have to throw based ofn the FielderAI Calculations
    /// </summary>
    /// <returns></returns>
    internal Transform getThrowTargetTransform()
    {
        //Default
        Transform _Target = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform;

        // Direct hits and in-hand throws at the bowler's end both aim at the stumps at that end. A
        // keeper throw aims at the keeper, unless the keeper is the fielder throwing, in which
        // case it aims at the striker stumps.
        if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit)
        {
            _Target = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform;
        }
        else if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand)
        {
            if (CGameModuleHandler.Instance.FieldingModuleHandler.IsWicketKeeperFielding())
            {
                _Target = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform;
            }
            else
            {
                _Target = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform;
            }
        }
        else if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.NonStrikerEndDirectHit)
        {
            _Target = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform;
        }
        else if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.BowlerEndInHand)
        {
            _Target = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform;
        }

        return _Target;
    }

    /// <summary>
    /// This method Gets the re-aligned Fielder throw position . This is a function call to decide where the fielder should throw based on the fielder Position and running situation.
    /// </summary>
    /// <param name="a_Fielder"></param>
    /// <returns></returns>
    private CGameSettings.EFielderThrowAtEnd getThrowPosition(CFielder a_Fielder)
    {
        // While the batsmen are not running, every throw goes to the keeper.
        if (CGameSettings.m_bBatsmanRunningStarted)
        {
            bool isDirectHit = false;
            if (a_Fielder)
            {
                // The direct-hit outcome is rolled once here and then decides between the
                // direct-hit and in-hand variant of whichever end is chosen.
                isDirectHit = GetIsDirectHitThrow(a_Fielder.m_Throwing, a_Fielder);
                float strikerMoveTime = 0f;
                float nonStrikerMoveTime = 0f;
                CBatsman striker = CGameFSM.Instance.GetStriker();
                CBatsman nonStriker = CGameFSM.Instance.GetNonStriker();
                // The parity of the provisional runs and the cancel flag decide which crease each
                // batsman is heading for. With an even count and no cancel, the striker heads to
                // the non-striker crease and the non-striker to the striker crease. Cancelling
                // reverses that, and an odd count flips both again.
                if (CGameModuleHandler.Instance.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
                {
                    if (CGameSettings.m_bCancelTheRunNow)
                    {
                        // Time is the gap in absolute z between the batsman's bat tip and the
                        // crease, divided by his speed. For example, a bat tip at z = 5 heading to
                        // a crease at z = -10 at speed 5 gives |5 − 10| / 5 = 1 s.
                        strikerMoveTime = Mathf.Abs(Mathf.Abs(striker.m_BatBoneTip.transform.position.z) - Mathf.Abs(CGameSettings.m_StrikerEndCreasePosition.z)) / striker.Speed;
                        nonStrikerMoveTime = Mathf.Abs(Mathf.Abs(nonStriker.m_BatBoneTip.transform.position.z) - Mathf.Abs(CGameSettings.m_NonStrikerEndCreasePosition.z)) / nonStriker.Speed;
                    }
                    else
                    {
                        strikerMoveTime = Mathf.Abs(Mathf.Abs(striker.m_BatBoneTip.transform.position.z) - Mathf.Abs(CGameSettings.m_NonStrikerEndCreasePosition.z)) / striker.Speed;
                        nonStrikerMoveTime = Mathf.Abs(Mathf.Abs(nonStriker.m_BatBoneTip.transform.position.z) - Mathf.Abs(CGameSettings.m_StrikerEndCreasePosition.z)) / nonStriker.Speed;
                    }
                }
                else
                {
                    if (CGameSettings.m_bCancelTheRunNow)
                    {
                        strikerMoveTime = Mathf.Abs(Mathf.Abs(striker.m_BatBoneTip.transform.position.z) - Mathf.Abs(CGameSettings.m_NonStrikerEndCreasePosition.z)) / striker.Speed;
                        nonStrikerMoveTime = Mathf.Abs(Mathf.Abs(nonStriker.m_BatBoneTip.transform.position.z) - Mathf.Abs(CGameSettings.m_StrikerEndCreasePosition.z)) / nonStriker.Speed;
                    }
                    else
                    {
                        strikerMoveTime = Mathf.Abs(Mathf.Abs(striker.m_BatBoneTip.transform.position.z) - Mathf.Abs(CGameSettings.m_StrikerEndCreasePosition.z)) / striker.Speed;
                        nonStrikerMoveTime = Mathf.Abs(Mathf.Abs(nonStriker.m_BatBoneTip.transform.position.z) - Mathf.Abs(CGameSettings.m_NonStrikerEndCreasePosition.z)) / nonStriker.Speed;
                    }
                }
                // Ball flight times to both sets of stumps come from the same projectile
                // simulation used for throws.
                float timeToReachStrikerEnd = GetTimeForBallToReachTarget(a_Fielder, CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position);
                float timeToReachNonStrikerEnd = GetTimeForBallToReachTarget(a_Fielder, CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform.position);
                // The striker end is checked first: if the ball beats the striker's time, the
                // throw goes there. Next the non-striker end. If the ball beats neither batsman,
                // the throw goes to whichever end it reaches sooner, and equal times fall through
                // to the striker end.
                if (timeToReachStrikerEnd < strikerMoveTime)
                {
                    if (isDirectHit)
                    {
                        return CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit;
                    }
                    return CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand;
                }
                if (timeToReachNonStrikerEnd < nonStrikerMoveTime)
                {
                    if (isDirectHit)
                    {
                        return CGameSettings.EFielderThrowAtEnd.NonStrikerEndDirectHit;
                    }
                    return CGameSettings.EFielderThrowAtEnd.BowlerEndInHand;
                }
                else if (timeToReachNonStrikerEnd < timeToReachStrikerEnd)
                {
                    if (isDirectHit)
                    {
                        return CGameSettings.EFielderThrowAtEnd.NonStrikerEndDirectHit;
                    }
                    return CGameSettings.EFielderThrowAtEnd.BowlerEndInHand;
                }
                else
                {
                    if (isDirectHit)
                    {
                        return CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit;
                    }
                    return CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand;
                }
            }
            if (a_Fielder)
            {
                // Fallback by field half: a fielder behind the non-striker stumps throws to the
                // bowler's end, and anyone else throws to the keeper.
                if (a_Fielder.m_Transform.position.z < CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform.position.z)
                {
                    return CGameSettings.EFielderThrowAtEnd.BowlerEndInHand;
                }
                return CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand;
            }
            return CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand;
        }
        return CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand;
    }

    /// <summary>
    /// This method returns the time the thrown ball needs to reach the target.
    /// </summary>
    /// <param name="a_Fielder"></param>
    /// <param name="a_TargetPos"></param> 
    /// <returns></returns>
    private float GetTimeForBallToReachTarget(CFielder a_Fielder, Vector3 a_TargetPos)
    {
        CProjectileDataWithDirectionForce _shot = new CProjectileDataWithDirectionForce();
        _shot.m_vecStartPos = a_Fielder.m_Transform.position;
        _shot.m_vecEndPos = a_TargetPos;
        // This distance is the fielder's distance from the world origin. It decides whether a
        // bounce is added and which speed and gravity are used.
        _shot.m_DistanceOfBall = _shot.m_vecStartPos.magnitude;
        _shot.m_Time = 3.2f;  // This is the time where no more edit will be done to the ball.
        bool isBounceRequired = false;

        if (_shot.m_DistanceOfBall > CFieldingSetting.m_BallMagnitudeForBounce)
        {
            isBounceRequired = true;
        }

        // The bounce point lies CGameSettings.m_BounceAt percent of the way along the horizontal
        // throw, at ball-radius height. For example, a 40-unit throw with m_BounceAt of 70 bounces
        // 28 units out from the fielder.
        if (isBounceRequired)
        {
            Vector3 dirOfThrow = _shot.m_vecEndPos - _shot.m_vecStartPos;
            Vector3 dirToUseInBounce = dirOfThrow;
            dirToUseInBounce.y = 0f;
            float distanceToUseInBounce = dirToUseInBounce.magnitude;
            distanceToUseInBounce *= CGameSettings.m_BounceAt / 100f;
            Vector3 bouncePos = _shot.m_vecStartPos + (distanceToUseInBounce * dirToUseInBounce.normalized);
            bouncePos.y = CGameSettings.m_ballRadius;

            _shot.useBounceForThrowing = true;
            _shot.m_vecBouncePos = bouncePos;
        }

        // Speed and gravity are filled in from the distance before the simulation starts. The
        // simulation then returns the time at which the ball ends its path.
        CGameFSM.ModuleHandler.GetProjectileSpeedAndGravity(_shot.m_DistanceOfBall, false, out _shot.m_forceMagnitude, out _shot.m_Gravity);
        CFielderThrowProjectileSimulation _velToReach = new CFielderThrowProjectileSimulation();
        _velToReach.InitProjectileValues(_shot);
        float endTime = _velToReach.CalculateTimeAndEndPosition();

        return endTime;
    }

    /// <summary>
    /// This method decides if based on the fielder throwing, Geting to a Direct Hit throw or a Uncertain throw.
    /// </summary>
    /// <param name="a_Throwing"></param>
    /// <param name="a_Fielder"></param>
    /// <returns></returns>
    private bool GetIsDirectHitThrow(float a_Throwing, CFielder a_Fielder)
    {
        bool isDirectHit = false;
        // The throwing stat range 30 to 150 is mapped onto a 0 to 100 percent chance of a direct
        // hit.
        float probabilityForDirectHit = CUtilities.NormaliseInRange(a_Throwing, 30f, 150f, 0f, 100f);
        float strikeZoneDist = m_FieldingAIData.CollisionPoint.magnitude;
        // Beyond 27 units from the origin, the reduction is mapped from the 27-to-m_BoundaryCheck
        // range onto 0 up to the full chance. At the boundary check distance the whole chance is
        // removed, and the result is clamped at 0.
        if (strikeZoneDist > 27f)
        {
            float distFromTopOfCircle = CUtilities.NormaliseInRange(strikeZoneDist, 27f, CGameSettings.m_BoundaryCheck, 0f, probabilityForDirectHit);
            probabilityForDirectHit -= distFromTopOfCircle;
            if (probabilityForDirectHit < 0f)
            {
                probabilityForDirectHit = 0f;
            }
        }
        // Weighted draw: key 1 (direct hit) carries the computed chance and key 0 carries the
        // remainder up to 100.
        List<KeyValuePair<int, double>> listRes = new List<KeyValuePair<int, double>> {
            new KeyValuePair<int, double>(1, probabilityForDirectHit),
            new KeyValuePair<int, double>(0, (100f - probabilityForDirectHit))
        };
        int res = CUtilities.ProbabilityGenerator(listRes);
        if (1 == res)
        {
            isDirectHit = true;
        }
        else
        {
            isDirectHit = false;
        }
        return isDirectHit;
    }
    
    
    /// <summary>
    /// This method sends the Stumping fielder to Idle State because another run is taking place
    /// </summary>
    internal void SendStumpingFielderToIdle()
    {
        // Only the non-striker end fielder is sent to idle. The striker end fielder keeps its
        // current animation.
        if (m_FielderGoingToNonStrikerStumpsForStumping != null)
        {
            m_FielderGoingToNonStrikerStumpsForStumping.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_idle);
        }
    }

    internal CFielder GetFielderByiID(int m_ID)
    {
        CFielder _cfielder = null;
        // Searches by player ID, not by list index, and returns null when no fielder has that ID.
        _cfielder = ListOfFielder.Find((CFielder item) => item.IGPlayer.m_iID == m_ID);
        return _cfielder;
    }
}
