/*
 * Creates, positions and drives the two batsmen for a match or nets session, and turns shot input
 * into strength, elevation and timing values. SetupAvatar, or SetupAvatarForNets for a striker
 * alone, loads the batsman and bat prefabs asynchronously and fills m_Striker and m_NonStriker.
 * OnStart then starts both batsmen, and in the first innings it initialises the two state machines
 * and loads the XML and JSON tables that later innings reuse. Every frame and fixed step forwards
 * time to both FSMs and both batsmen. For a shot, SetGroundShot picks strength and elevation
 * ranges and ChangeBatsmanAttributesOnTiming scales strength by timing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml.Serialization;
using System.IO;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;

public class CBatsmanModuleHandler : CBaseModuleHandler
{


    /// <summary>
    /// Striker state machine. OnStart initialises it in the first innings, and OnGameUpdate and
    /// OnFixGameUpdate tick it.
    /// </summary>
    public CStrikerFSM m_StrikerFSM;
    public CNonStrikerFSM m_NonStrikerFSM;
    /// <summary>
    /// SetupAvatar and SetupAvatarForNets parent every instantiated batsman under this object.
    /// </summary>
    public GameObject m_BatsmanHolder;

    /// <summary>
    /// Strength range written by SetGroundShot for the current shot and read back through
    /// GetStrengthMinRange and GetStrengthMaxRange.
    /// </summary>
    private float m_TestStrengthMin = 0;


    public float[] TweakValuesForTiming;

    private float m_TestStrengthMax;

    private float m_TestElevationMin = 0;
    private float m_TestElevationMax;
    /// <summary>
    /// ChangeBatsmanAttributesOnTiming forces the striker's strength to this value when any of the
    /// three FTUE batting states it tests is Complete.
    /// </summary>
    private float m_Power = 46;

    #region New Instance variables after Cinematic
    /// <summary>
    /// SwapBatsmans exchanges this reference with m_Striker. SetupAvatarForNets never creates a
    /// non-striker, which is why most non-striker paths null-check it.
    /// </summary>
    private CBatsman m_NonStriker;

    private CBatsman m_Striker;

    /// <summary>
    /// SetupAvatar and SetupAvatarForNets use the left-handed position when the player model's
    /// batting hand is Left and the right-handed one otherwise. The two positions mirror each other
    /// on x.
    /// </summary>
    public Vector3 m_StrikerRightHandedPosition = new Vector3(0.4f, 0, 8.9f);
    public Vector3 m_StrikerLeftHandedPosition = new Vector3(-0.4f, 0, 8.9f);
    /// <summary>
    /// These match the literal vectors in SetNonStrikerPositionOppositeToBowlerBowlingSide. That
    /// method writes its own constants and does not read these fields, so editing these fields
    /// alone does not change where it places the non-striker.
    /// </summary>
    public Vector3 m_NonStrikerONSidePosition = new Vector3(1.5f, 0, -9.8f);
    public Vector3 m_NonStrikerOFFSidePosition = new Vector3(-1.5f, 0, -9.8f);
    public float m_CalvevexPower = 40;
    public float m_CalvevexElevation = 40;

    /// <summary>
    /// SetDefaultResourceForBatsman uses these fixed values instead of the player's Power and
    /// Elevation while m_bGuruShotModificationCheat is on.
    /// </summary>
    public float m_GuruStrength = 55;
    public float m_GuruElevation = 55;
    /// <summary>
    /// Divisor for the grounded-shot timing penalty in ChangeBatsmanAttributesOnTiming. A 20-point
    /// penalty becomes 20 / 2.49 ≈ 8.03 percent.
    /// </summary>
    float GuruDifferenceTiming = 2.49f;

    /// <summary>
    /// Output limits that SetGroundShot passes to NormaliseInRange for lofted shots. Both start at
    /// 36.5, so the two ends of the lofted strength range are built from equal limits.
    /// </summary>
    float m_GuruLoftedMinTest = 36.5f;
    float m_GuruLoftedMaxTest = 36.5f;


    /// <summary>
    /// Lofted elevation range used by SetGroundShot. aElevMin is reset to 16 on every lofted shot.
    /// </summary>
    float aElevMin = 16;
    float aElevMax = 30;

    /// <summary>
    /// Working grounded strength range. SetGroundShot overwrites both values from the yorker pair
    /// or the short pair below, then copies them into m_TestStrengthMin and m_TestStrengthMax.
    /// </summary>
    float GuruGroundMinTest = 52;
    float GuruGroundMaxTest = 54;

    /// <summary>
    /// Grounded strength range used when CGameSettings.m_ExpectedGridPosition is A3, B3 or C3.
    /// </summary>
    float m_ForYorkerGroundMin = 65;
    float m_ForYorkerGroundMax = 75;

    /// <summary>
    /// Grounded strength range for every other grid position.
    /// </summary>
    float m_ForShortGroundMin = 49;
    float m_ForShortGroundMax = 55;

    /// <summary>
    /// Lower bound of the input range when SetGroundShot maps striker strength onto the lofted
    /// limits. The upper bound is 100.
    /// </summary>
    float m_MinStrengthValue = 20;

    //----------- Collider Range Config Related Instance Variables -------------------
    public float GetStrengthMinRange
    {
        get
        {
            return m_TestStrengthMin;
        }
    }
    public float GetStrengthMaxRange
    {
        get
        {
            return m_TestStrengthMax;
        }
    }
    public float GetElevationMinRange
    {
        get
        {
            return m_TestElevationMin;
        }
    }
    public float GetElevationMaxRange
    {
        get
        {
            return m_TestElevationMax;
        }
    }

    public CBatsman NonStriker
    {
        get
        {
            return m_NonStriker;
        }
    }

    public CBatsman Striker
    {
        get
        {
            return m_Striker;
        }
    }




    [HideInInspector]
    public float m_EdgeStrength;
    [HideInInspector]
    public float m_EdgeElevation;

    public TextAsset m_BattingHitRegionXMLFile;

    public List<CBatsmanBattingHitRegionData> m_BatsmanHitRegionData;

    public TextAsset m_BattingDifficultyXMLFile;

    [HideInInspector]
    public List<CBatsnmanDifficultyData> m_BatsmanDifficultyData;

    // Perfect Region data

    public TextAsset m_BattingPerfectRegionXMLFile;
    public CPerfectRegionAnimationValues m_PerfectRegionData;

    private TextAsset itemXMLFile;
    public List<CBatsmanAnimationData> m_LstOfAnimations;

    private TextAsset m_BattingAIXMLFile;
    public List<CBattingAIData> m_BattingAIData;

    private TextAsset m_BattingRegionXMLFile;

    /// <summary>
    /// Need this for batting AI
    /// </summary>
    public List<CBatsmanRegionData> m_BattingRegionData;

    private TextAsset m_BattingAIHitRegionXMLFile;

    /// <summary>
    /// Need this for batting AI
    /// </summary>
    public List<CBatsmanBattingAIHitRegionData> m_BattingAIHitRegionData;

    /// <summary>
    /// Seconds the ball takes to travel from the tapped point to the shot contact point.
    /// CalculateAndHitTheShot sets it.
    /// </summary>
    private float m_BallTravelTime;
    
    /// <summary>
    /// Cumulative times from the striker's feet to completing the first, second, third and fourth
    /// runs. CalculateRunningBetweenWicketsTime fills them, and each value includes all the runs
    /// before it.
    /// </summary>
    public float m_SingleRunTime;
    public float m_SecondRunTime;
    public float m_ThirdRunTime;
    public float m_FourthRunTime;
    public int m_ProvisionalRuns;
    /// <summary>
    /// SetGroundShot sets this to true for both grounded and lofted shots.
    /// </summary>
    public bool m_ShotTapped;
    #endregion
    public override void Initialize()
    {
        // The handler type is assigned before the base Initialize runs.
        ModuleHandlerType = EModuleHandler.BatsmanModule;
        base.Initialize();
    }

    protected override void OnStart()
    {
        base.OnStart();

        // The striker is used without a null check, so one of the avatar setup coroutines must
        // have finished first. The non-striker is optional.
        m_Striker.DoStart();
        if (NonStriker != null)
            NonStriker.DoStart();

        // true gives the striker role and false the non-striker role. SwapBatsmans passes the same
        // flags after exchanging the references.
        m_Striker.AssignControllerAndAvatar(true);
        if (NonStriker != null)
        {
            NonStriker.AssignControllerAndAvatar(false);
        }

		// FSM Init and every table load happen only in the first innings. The loaded lists are
		// fields of this component, so later innings reuse them.
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
            m_StrikerFSM.Init();
            m_NonStrikerFSM.Init();

            LoadBattingAIData();
            LoadBattingRegionData();

            LoadBattingPerfectRegionData();
            LoadBattingDifficultyData();
            LoadBattingRegionWiseDifficultyData();

            LoadAnimationsData();
            LoadBattingAIHitRegionData();
		}

        // Both FSMs enter the None state on every start. In the first innings the method returns
        // here. In later innings the None-state setup below also plays the idle animations and
        // resets both batsmen.
        m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.None);
        if (NonStriker != null)
        {
            m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.None);
        }
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
			return;
		}

        OnStrikerNoneStateInitialization();
        if (NonStriker != null)
        {
            OnNonStrikerNoneStateInitialization();

        }


    }

    #region Setup Avatar
    public override IEnumerator SetupAvatar()
    {
        base.SetupAvatar();

        String a_fileName = "MainCharacters/batsman_generic";
        // One prefab is loaded here and instantiated twice, once for each batsman.
        ResourceRequest aRequest = Resources.LoadAsync(a_fileName); // Change this new file
        yield return aRequest;
        m_Striker = ((GameObject)Instantiate(aRequest.asset)).GetComponent<CBatsman>();

        // The batting side decides which match data supplies the player IDs: the user's data when
        // the player is batting, otherwise the opponent's.
        CMatchDataVO teamData = CGameSettings.IsPlayerBatting ? CGameFSM.Instance.MatchScoreManager.m_UserMatchData : CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData;
        
        // Each batsman goes through the same steps in order: set its ID, wait for CreateBat, fill
        // it through SetBatsmanData, move the bat to the batting hand, then rename the object from
        // the player name.
        m_Striker.m_IGPlayer.m_iID = teamData.m_CurrentStrikerId;

      
        // CreateBat always parents the bat under the right-hand bone. AttachBat, which runs after
        // SetBatsmanData, then moves the bat to the bone that matches the batting hand.
        yield return StartCoroutine(CreateBat(m_Striker));
        
        teamData.SetBatsmanData(m_Striker, CGameFSM.Instance.IsUserTeam(teamData));
        AttachBat(m_Striker);
        m_Striker.name = m_Striker.m_IGPlayer.m_strPlayerName;

        m_Striker.transform.parent = m_BatsmanHolder.transform;
        if (m_Striker.IGPlayer.PlayerModelDetail.m_eBattingHand == CPlayerModel.EPlayerHandness.Left)
            m_Striker.transform.position = m_StrikerLeftHandedPosition;
        else
            m_Striker.transform.position = m_StrikerRightHandedPosition;

        // Waits one frame before creating the non-striker.
        yield return null;

        m_NonStriker = ((GameObject)Instantiate(aRequest.asset)).GetComponent<CBatsman>();
        m_NonStriker.m_IGPlayer.m_iID = teamData.m_CurrentNonStrikerId;
        yield return StartCoroutine(CreateBat(m_NonStriker));
        teamData.SetBatsmanData(m_NonStriker, CGameFSM.Instance.IsUserTeam(teamData));
        AttachBat(m_NonStriker);
        m_NonStriker.name = m_NonStriker.IGPlayer.m_strPlayerName;
        // The non-striker gets a zero rotation, but its position is left as instantiated.
        // SetNonStrikerPositionOppositeToBowlerBowlingSide can place it later by bowling side.
        m_NonStriker.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        m_NonStriker.transform.parent = m_BatsmanHolder.transform;

        // Shadow setup runs only after both batsmen exist.
        ApplyShadowBasedOnTheStadiumMode(m_Striker);
        ApplyShadowBasedOnTheStadiumMode(m_NonStriker);
    }

    /// <summary>
    /// A bat can sit under either hand bone, because CreateBat always starts it on the right hand.
    /// Each branch therefore searches the hand opposite the batting hand first, then the batting
    /// hand itself, and reparents the bat to the batting hand's bone. Left-handers end with the bat
    /// on the left-hand bone and right-handers on the right-hand bone.
    /// </summary>
    void AttachBat(CBatsman a_batsman)
    {
        CBat l_bat = null;
        if (a_batsman.IGPlayer.m_PlayerModelDetail.m_eBattingHand == CPlayerModel.EPlayerHandness.Left)
        {
            l_bat = a_batsman.m_RightHandBone.GetComponentInChildren<CBat>();

            if (l_bat == null)
            {
                l_bat = a_batsman.m_LeftHandBone.GetComponentInChildren<CBat>();
            }

            l_bat.transform.parent = a_batsman.m_LeftHandBone.transform;

        }
        else
        {
            l_bat = a_batsman.m_LeftHandBone.GetComponentInChildren<CBat>();

            if (l_bat == null)
            {
                l_bat = a_batsman.m_RightHandBone.GetComponentInChildren<CBat>();
            }


            l_bat.transform.parent = a_batsman.m_RightHandBone.transform;
        }

        // Resetting the local transform puts the bat exactly on the bone's origin, with no offset
        // left over from its previous parent.
        l_bat.transform.localPosition = Vector3.zero;
        l_bat.transform.localRotation = Quaternion.identity;
        l_bat.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Coroutine that loads and instantiates one bat and parents it to the right-hand bone with an
    /// identity local transform. It stores the bat's tip bone and skinned renderer on the batsman,
    /// and ApplyShadowBasedOnTheStadiumMode later switches that renderer's shadow casting.
    /// </summary>
    IEnumerator CreateBat(CBatsman a_batsman)
    {
        String a_batfileName = "MainCharacters/bat"; // Change this new file
        ResourceRequest abatRequest = Resources.LoadAsync(a_batfileName);
        yield return abatRequest;

        CBat bat = ((GameObject)Instantiate(abatRequest.asset)).GetComponent<CBat>();

        bat.gameObject.transform.parent = a_batsman.m_RightHandBone.transform;
        bat.transform.localPosition = Vector3.zero;
        bat.transform.localRotation = Quaternion.identity;
        bat.transform.localScale = new Vector3(1, 1, 1);

        a_batsman.m_BatBoneTip = bat.m_BatBoneTip;

        a_batsman.IGPlayer.m_PlayerModelDetail.m_BatModel.m_ModelSkinMeshRenderer = bat.m_SkinnedMeshRenderer;
    }


    public override IEnumerator SetupAvatarForNets()
    {
        base.SetupAvatarForNets();

        CGameSettings.LoadingText = "Tigheting Pads";

        String a_fileName = "MainCharacters/batsman_generic"; // Change this new file
        ResourceRequest aRequest = Resources.LoadAsync(a_fileName);
        yield return aRequest;
        m_Striker = ((GameObject)Instantiate(aRequest.asset)).GetComponent<CBatsman>();

        // Nets build a fresh match data object for the nets team rather than using the match score
        // manager's data.
        CMatchDataVO aData = new CMatchDataVO();
        CIGTeam aIGTeam = CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.m_NetsTeamID);
        aData.m_TeamId = CGameFSM.Instance.m_NetsTeamID;
        aData.m_TeamFullName = aIGTeam.m_strTeamName;
        aData.m_strDressName = aIGTeam.m_strAssetExtension;
        aData.m_TeamName = aIGTeam.m_strScroeBoardName;
        aData.m_TeamData = new List<CTeamDataVO>();

        // The nets player is a new CIGModelPlayer built from the first batsman in the player data.
        // Hand and tier then come from the nets settings on CGameFSM.
        CIGModelPlayer player = CGameFSM.Instance.PlayerData.GetFirstBatsman();
        CTeamDataVO a_player = new CTeamDataVO();
        a_player.m_ModelPlayer = new CIGModelPlayer(player);
        aData.m_TeamData.Add(a_player);
        
        a_player.ModelPlayer.PlayerModelDetail.BattingHand = CGameFSM.Instance.m_NetsBatsmanHanded;
        a_player.ModelPlayer.BattingTier = CGameFSM.Instance.m_NetsBatsmanTier;
        // The level type is the tier's integer value times three. For example, a tier whose value
        // is 2 gives level value 6.
        a_player.ModelPlayer.BattingLevelType = (CIGModelPlayer.EPlayerLevel)((int)CGameFSM.Instance.m_NetsBatsmanTier * 3);

        // The tier-based setters run after the hand, tier and level have been assigned.
        a_player.ModelPlayer.SetBatsmanDataBytier();
        a_player.ModelPlayer.SetBowlingDataByTier();
        a_player.ModelPlayer.SetFieldingDataByTier();



        // Only a striker is created in nets, and it takes the ID of the player the nets data was
        // built from.
        m_Striker.m_IGPlayer.m_iID = player.m_iID;
        m_Striker.name = m_Striker.m_IGPlayer.m_strPlayerName;
        yield return StartCoroutine(CreateBat(m_Striker));


        aData.SetBatsmanData(m_Striker);
        AttachBat(m_Striker);
         m_Striker.transform.parent = m_BatsmanHolder.transform;
        if (m_Striker.IGPlayer.PlayerModelDetail.m_eBattingHand == CPlayerModel.EPlayerHandness.Left)
            m_Striker.transform.position = m_StrikerLeftHandedPosition;
        else
            m_Striker.transform.position = m_StrikerRightHandedPosition;

        ApplyShadowBasedOnTheStadiumMode(m_Striker);
        // m_NonStriker is passed here as well. ApplyShadowBasedOnTheStadiumMode does nothing when
        // the batsman is null.
        ApplyShadowBasedOnTheStadiumMode(m_NonStriker);

        yield return null;

    }

    #endregion

    public override void DestroyAvatar()
    {
        base.DestroyAvatar();
        DestroyBothBatsman();

    }
    void DestroyBothBatsman()
    {
        DestroyBatsman(true);
        DestroyBatsman(false);
    }

    /// <summary>
    /// Defaults to the striker. DoStop is called before the GameObject is destroyed, and a batsman
    /// that is already null is skipped.
    /// </summary>
    public void DestroyBatsman(bool a_Striker = true)
    {
        if (a_Striker)
        {
			if (m_Striker != null)
            {
                m_Striker.DoStop();
                Destroy(Striker.gameObject);
            }
        }
        else
        {
			if (m_NonStriker != null)
            {
                m_NonStriker.DoStop();
                Destroy(NonStriker.gameObject);
            }
        }
    }


    /// <summary>
    /// For stadium IDs 4 and 5, the batsman keeps its night shadow object, the real-time shadow
    /// object is destroyed and the bat renderer stops casting shadows. Every other stadium destroys
    /// the night shadow object and lets the bat cast shadows. A null batsman is ignored.
    /// </summary>
    void ApplyShadowBasedOnTheStadiumMode(CBatsman a_Batsman)
    {
        if (a_Batsman != null)
        {
            if (CGameSettings.CurrentStadiumID == 4 || CGameSettings.CurrentStadiumID == 5)
            {
                if (a_Batsman.m_RealTimeShadowObject != null)
                    Destroy(a_Batsman.m_RealTimeShadowObject);
                if (a_Batsman.IGPlayer.PlayerModelDetail.m_BatModel.m_ModelSkinMeshRenderer != null)
                    a_Batsman.IGPlayer.PlayerModelDetail.m_BatModel.m_ModelSkinMeshRenderer.castShadows = false;
            }
            else
            {
                if (a_Batsman != null && a_Batsman.m_NightShadowObject != null)
                    Destroy(a_Batsman.m_NightShadowObject);
                if (a_Batsman.IGPlayer.PlayerModelDetail.m_BatModel.m_ModelSkinMeshRenderer != null)
                    a_Batsman.IGPlayer.PlayerModelDetail.m_BatModel.m_ModelSkinMeshRenderer.castShadows = true;
            }
        }
    }


    public void LoadBattingRegionWiseDifficultyData()
    {
        // A TextAsset assigned in the inspector is used as is. Only when the field is empty is the
        // file loaded from Resources, using the path in CGameSettings. Each call replaces the
        // whole list with a fresh deserialisation.
        if (m_BattingHitRegionXMLFile == null)
            m_BattingHitRegionXMLFile = Resources.Load(CGameSettings.BatsmanHitRegionFilePath, typeof(TextAsset)) as TextAsset;
        XmlSerializer deserializer = new XmlSerializer(typeof(List<CBatsmanBattingHitRegionData>));
        using (TextReader textReader = new StringReader(m_BattingHitRegionXMLFile.text))
        {
            m_BatsmanHitRegionData = deserializer.Deserialize(textReader) as List<CBatsmanBattingHitRegionData>;
        }
        DebugUtils.Log("--LoadBattingRegionWiseDifficultyData---");
    }

    public void LoadBattingDifficultyData()
    {
        // Same pattern as the hit-region loader: the inspector asset wins, Resources is the
        // fallback, and the list is replaced on every call.
        if (m_BattingDifficultyXMLFile == null)
            m_BattingDifficultyXMLFile = Resources.Load(CGameSettings.BatsmanDifficultyValueFilePath, typeof(TextAsset)) as TextAsset;
        XmlSerializer deserializer = new XmlSerializer(typeof(List<CBatsnmanDifficultyData>));
        using (TextReader textReader = new StringReader(m_BattingDifficultyXMLFile.text))
        {
            m_BatsmanDifficultyData = deserializer.Deserialize(textReader) as List<CBatsnmanDifficultyData>;
        }
        DebugUtils.Log("--LoadBattingDifficultyData---");
    }
    //------------------------------------------------------------
    public void LoadBattingPerfectRegionData()
    {

        // When the JSON resource is missing or has no text, a log entry is written and any
        // previously loaded m_PerfectRegionData is left untouched.
        string l_filePath = string.Empty;

        l_filePath = "JSONResources/PerfectRegionAnimation";

        TextAsset l_jsonFile = Resources.Load(l_filePath) as TextAsset;
        String l_fileContents = string.Empty;

        if (l_jsonFile != null && l_jsonFile.text != null)
        {
            l_fileContents = l_jsonFile.text;
        }
        else
        {
            DebugUtils.Log("PerfectRegionAnimation Missing", 3);
        }

        if (!string.IsNullOrEmpty(l_fileContents))
        {
            JSON json = new JSON(l_fileContents);
            JSON allElements = json["PerfectRegionAnimations"];

            // The list is cleared before refilling, so loading again does not add duplicate
            // entries.
            if (m_PerfectRegionData == null)
            {
                m_PerfectRegionData = new CPerfectRegionAnimationValues();
                if (m_PerfectRegionData.m_lstAnimations != null)
                    m_PerfectRegionData.m_lstAnimations.Clear();
            }
            else
            {
                if (m_PerfectRegionData.m_lstAnimations != null)
                    m_PerfectRegionData.m_lstAnimations.Clear();
            }
            // Each element supplies an animation name, converted to a BatsmanAnimation enum, and
            // six timing thresholds. The thresholds are stored as strings and read with
            // float.Parse, which throws if a value does not parse.
            int l_count = allElements.Count;

            for (int l_iCounter = 0; l_iCounter < l_count; l_iCounter++)
            {
                PerfectRegionAnimationElement l_element = new PerfectRegionAnimationElement();

                l_element.m_BatsmanAnimations = CUtilities.ConvertStringToEnum<CAnimationEnums.BatsmanAnimation>((string)allElements[l_iCounter]["m_BatsmanAnimations"]);
                l_element.m_EarlyEdge = float.Parse((string)allElements[l_iCounter]["m_EarlyEdge"]);
                l_element.m_Early = float.Parse((string)allElements[l_iCounter]["m_Early"]);
                l_element.m_Perfect = float.Parse((string)allElements[l_iCounter]["m_Perfect"]);
                l_element.m_Late = float.Parse((string)allElements[l_iCounter]["m_Late"]);
                l_element.m_LateEdge = float.Parse((string)allElements[l_iCounter]["m_LateEdge"]);
                l_element.m_LateMiss = float.Parse((string)allElements[l_iCounter]["m_LateMiss"]);
                m_PerfectRegionData.m_lstAnimations.Add(l_element);
            }

        }
        DebugUtils.Log("--LoadBattingPerfectRegionData---");
    }


    /// <summary>
    /// //////////////  Methods which were called from BatsmanFSM directly Throu
    /// </summary>
    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        // Both FSMs tick before the batsman objects in each frame.
        if (m_StrikerFSM != null) m_StrikerFSM.GameUpdate(a_fDeltaTime);
        if (m_NonStrikerFSM != null) m_NonStrikerFSM.GameUpdate(a_fDeltaTime);

        if (Striker != null) Striker.GameUpdate(a_fDeltaTime);
        if (NonStriker != null) NonStriker.GameUpdate(a_fDeltaTime);

    }

    protected override void OnStop()
    {
        // The batsmen and their animation controllers are destroyed before the base class stops.
        CleanupBatsmanModule();
        base.OnStop();
    }

    public void SwapBatsmans()
    {
        // Only the references are exchanged; neither transform moves here. Each batsman then
        // receives the controller and avatar for its new role, and both bats are reattached to the
        // batting hands.
        CBatsman l_NonStriker = NonStriker;
        m_NonStriker = Striker;
        m_Striker = l_NonStriker;

        Striker.AssignControllerAndAvatar(true);
        NonStriker.AssignControllerAndAvatar(false);
        AttachBat(Striker);
        AttachBat(NonStriker);
    }

    void CleanupBatsmanModule()
    {
        if (m_Striker != null)
        {
            // true is passed for the striker and false for the non-striker, matching the role
            // flags used in AssignControllerAndAvatar.
            m_Striker.DetroyAnimationControllers(true);
            Destroy(m_Striker.gameObject);
        }
        if (NonStriker != null)
        {
            NonStriker.DetroyAnimationControllers(false);
            Destroy(NonStriker.gameObject);
        }
    }

    #region MethodsShiftedFromBatsmanFSM
    public void LoadAnimationsData()
    {
        // Loaded from Resources only once, then cached in the field.
        if (itemXMLFile == null)
            itemXMLFile = Resources.Load(CGameSettings.BatsmanAnimFilePath, typeof(TextAsset)) as TextAsset;

        XmlSerializer deserializer = new XmlSerializer(typeof(List<CBatsmanAnimationData>));
        using (TextReader textReader = new StringReader(itemXMLFile.text))
        {
            List<CBatsmanAnimationData> l_lstOfBatsmanAnimation = deserializer.Deserialize(textReader) as List<CBatsmanAnimationData>;
            // Every hit position is converted into Unity coordinates before the list is published.
            // Each call deserialises fresh text, so positions are never converted twice.
            foreach (CBatsmanAnimationData l_item in l_lstOfBatsmanAnimation)
            {
                Vector3 l_unityPosition = CUtilities.ConvertObreVexVectorsToUnityVectors(l_item.m_HitPosition);
                l_item.m_HitPosition = l_unityPosition; 
            }

            m_LstOfAnimations = l_lstOfBatsmanAnimation;
        }
    }

    public void LoadBattingAIData()
    {
        string contentOfBattingAIXMLFile=string.Empty;

        // Text held by BattingAIXMLdata.Instance takes precedence. When that text is empty, the
        // cached asset is cleared and the file is reloaded from Resources on every call.
        if (string.IsNullOrEmpty(BattingAIXMLdata.Instance.BattingAIXMLFile))
        {
            m_BattingAIXMLFile = null;

            if (m_BattingAIXMLFile == null)
            {
                m_BattingAIXMLFile = Resources.Load(CGameSettings.BattingAIFilePath, typeof(TextAsset)) as TextAsset;
                contentOfBattingAIXMLFile = m_BattingAIXMLFile.text;
            }
        }
        else
        {
            contentOfBattingAIXMLFile = BattingAIXMLdata.Instance.BattingAIXMLFile;
        }
        XmlSerializer deserializer = new XmlSerializer(typeof(List<CBattingAIData>));
        using (TextReader textReader = new StringReader(contentOfBattingAIXMLFile))
        {
            m_BattingAIData = deserializer.Deserialize(textReader) as List<CBattingAIData>;
        }
    }

    public void LoadBattingRegionData()
    {
        // Loaded from Resources only when no asset is already cached, then the list is replaced
        // wholesale.
        if (m_BattingRegionXMLFile == null)
            m_BattingRegionXMLFile = Resources.Load(CGameSettings.BatsmanRegionFilePath, typeof(TextAsset)) as TextAsset;
        XmlSerializer deserializer = new XmlSerializer(typeof(List<CBatsmanRegionData>));
        using (TextReader textReader = new StringReader(m_BattingRegionXMLFile.text))
        {
            m_BattingRegionData = deserializer.Deserialize(textReader) as List<CBatsmanRegionData>;
        }
    }

    public void LoadBattingAIHitRegionData()
    {
        // Same lazy Resources load, followed by a full replacement of m_BattingAIHitRegionData.
        if (m_BattingAIHitRegionXMLFile == null)
            m_BattingAIHitRegionXMLFile = Resources.Load(CGameSettings.BatsmanHitAIRegionFilePath, typeof(TextAsset)) as TextAsset;
        XmlSerializer deserializer = new XmlSerializer(typeof(List<CBatsmanBattingAIHitRegionData>));
        using (TextReader textReader = new StringReader(m_BattingAIHitRegionXMLFile.text))
        {
            m_BattingAIHitRegionData = deserializer.Deserialize(textReader) as List<CBatsmanBattingAIHitRegionData>;
        }
        DebugUtils.Log("---LoadBattingAIHitRegionData----");
    }

    public void SetNonStrikerPositionOppositeToBowlerBowlingSide()
    {
        // Over the wicket puts the non-striker at x = 1.5 and round the wicket at x = -1.5, both
        // at z = -9.8. Any other bowling side, missing bowling data or a missing non-striker
        // leaves the position unchanged.
        CBowlingData l_bData = CGameFSM.ModuleHandler.BowlingData;
        if (l_bData == null)
        {
            DebugUtils.Log ("a_bData is null SetNonStrikerPositionOppositeToBowlerBowlingSide ");
            return ;
        }
        if (NonStriker != null)
        {
            switch (l_bData.bowlingSide)
            {
                case CBowlingData.EBowlingSide.OverTheWicket:
                    NonStriker.transform.position = new Vector3(1.5f, 0, -9.8f);
                    break;
                case CBowlingData.EBowlingSide.RoundTheWicket:
                    NonStriker.transform.position = new Vector3(-1.5f, 0, -9.8f);
                    break;
            }
        }
    }
    internal void NonStrikerChangeStateTo(CNonStrikerState.StateEvents a_StateEvents)
    {
        m_NonStrikerFSM.ChangeStateTo(a_StateEvents);
    }

    internal void OnNonStrikerIdleStateInitialization()
    {
        if (NonStriker != null)
        {
            NonStriker.SetBasicValues();
        }
    }

    internal void OnNonStrikerNoneStateInitialization()
    {
        // The idle animation starts, then the reset and bat attachment run immediately and again
        // one frame later through ResetNonStrikerAfterOneFrame.
        if (NonStriker != null)
        {
            NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_non_striker_idle);
            StartCoroutine(ResetNonStrikerAfterOneFrame());
            NonStriker.ResetNonStriker();
            AttachBat(NonStriker);
        }
    }

    IEnumerator ResetNonStrikerAfterOneFrame()
    {
        yield return null;

        // The null check is repeated because the non-striker can be destroyed during the frame
        // this coroutine waits.
        if (NonStriker != null)
        {
            NonStriker.ResetNonStriker();
            AttachBat(NonStriker);
        }


    }

    internal void OnNonStrikerRunAlertStateInitialization()
    {

        if (NonStriker != null)
        {
            NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_non_striker_alert);

        }
    }

    internal void OnNonStrikerRunReadyToRunStateInitialization()
    {
        if (NonStriker != null)
        {
            NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_non_striker_alert_ready_to_walk);

        }
    }

    internal void OnNonStrikerRunReturnToCreaseStateInitialization()
    {
        if (NonStriker != null)
        {
            NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_non_striker_return_to_crease);

        }
    }



    internal void OnNonStrikerEntry()
    {
        // This always sends Entry to the non-striker FSM. OnBatsmanEntry instead chooses the FSM
        // by whether the striker is out.
        NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Entry);
    }

    /// <summary>
    /// Will change the Specified Attribute (Power/Accuracy/Ability out of 150) to 0-100 range
    /// </summary>
    /// <param name="a_Value"></param>
    /// <returns></returns>
    float NormaliseBattingAttributes(float a_Value)
    {
        // Only the upper end is clamped: 180 is treated as 150, and negative values pass through
        // to NormaliseInRange unchanged.
        if (a_Value > 150)
        {
            a_Value = 150;
        }

        return CUtilities.NormaliseInRange(a_Value, 0.0f, 150.0f, 0.0f, 100.0f);
    }

    internal void SetDefaultResourceForBatsman()
    {
        // While the flag is on, strength and elevation come from m_GuruStrength and
        // m_GuruElevation rather than the player's Power and Elevation. Ability and accuracy
        // always come from the player, and TimingDropAngle is fixed at 30. The striker must exist,
        // and the non-striker is filled only when present.
        if (CDebugSettings.Instance.m_bGuruShotModificationCheat)
        {
            Striker.Strength = NormaliseBattingAttributes(m_GuruStrength);
            Striker.Elevation = NormaliseBattingAttributes(m_GuruElevation);
        }
        else
        {
            Striker.Strength = NormaliseBattingAttributes(Striker.IGPlayer.PlayerBatting.Power);
            Striker.Elevation = NormaliseBattingAttributes(Striker.IGPlayer.PlayerBatting.Elevation);
        }
        Striker.Ability = NormaliseBattingAttributes(Striker.IGPlayer.PlayerBatting.Ability);
        Striker.TimingDropAngle = 30.0f;
        Striker.Accuracy = NormaliseBattingAttributes(Striker.IGPlayer.PlayerBatting.Accuracy);
      
        if (NonStriker != null)
        {
            if (CDebugSettings.Instance.m_bGuruShotModificationCheat)
            {
                NonStriker.Strength = NormaliseBattingAttributes(m_GuruStrength);
                NonStriker.Elevation = NormaliseBattingAttributes(m_GuruElevation);
            }
            else
            {
                NonStriker.Strength = NormaliseBattingAttributes(NonStriker.IGPlayer.PlayerBatting.Power);
                NonStriker.Elevation = NormaliseBattingAttributes(NonStriker.IGPlayer.PlayerBatting.Elevation);
            }
            NonStriker.Ability = NormaliseBattingAttributes(NonStriker.IGPlayer.PlayerBatting.Ability);
            NonStriker.TimingDropAngle = 30.0f;
            NonStriker.Accuracy = NormaliseBattingAttributes(NonStriker.IGPlayer.PlayerBatting.Accuracy);

        }
    }

    internal void ChangeBatsmanAttributesOnTiming(float a_DifferenceInTiming)
    {
        // With the flag on, the input is replaced by 100, which the next step turns into a zero
        // penalty, so strength is left unchanged.
        if (CDebugSettings.Instance.m_bGuruShotModificationCheat)
        {
            a_DifferenceInTiming = 100;
        }

        // The input becomes a penalty percentage: 80 gives 20, 100 gives 0, and any input above
        // 100 gives a negative value. A penalty of zero or below skips the reduction entirely.
        a_DifferenceInTiming = 100 - a_DifferenceInTiming;

        DebugUtils.Log("__________ONLY FOR TESTING PURPOSE___________NEED TO COMMENT THESE LOGS AFTER TESTING____");

        DebugUtils.Log("1 Before_____________ Strength : " + Striker.Strength + " OR " + (Striker.Strength * 3 / 2) + " Difference in Timing : " + a_DifferenceInTiming);
        float originalStrength = ((Striker.Strength - m_TestStrengthMin) * 100) / (m_TestStrengthMax - m_TestStrengthMin) * 3 / 2;
        DebugUtils.Log("Striker.m_IGPlayer.PlayerBatting.Power" + Striker.m_IGPlayer.PlayerBatting.Power);
        DebugUtils.Log("2 Original Strength : " + originalStrength);


        float a_differenceStrength = 0;
        float a_oldStrength = 0;
        if (a_DifferenceInTiming >= 0)
        {
            DebugUtils.Log("_________After_________________ Accuracy : " + Striker.Accuracy + " Difference in Timing : " + a_DifferenceInTiming);
            if (a_DifferenceInTiming != 0)
            {
                if (CGameSettings.ShotType == CGameSettings.EShotType.Lofted)
                {
                    // Lofted shots lose the full percentage. With strength 60 and a penalty of 20,
                    // 12 is removed and strength becomes 48.
                    a_differenceStrength = (Striker.Strength * a_DifferenceInTiming / 100);
                    a_oldStrength = Striker.Strength;
                    Striker.Strength = Striker.Strength - a_differenceStrength;

                    float l_fAfterStrPower = Striker.m_IGPlayer.PlayerBatting.Power;

                    float l_fAfterStrPowerpercent = l_fAfterStrPower - (l_fAfterStrPower * a_DifferenceInTiming / 100);


                    DebugUtils.Log("3 Lofted ____________ Strength : " + l_fAfterStrPowerpercent + " Difference in % : " + a_DifferenceInTiming);
                }
                else
                {
                    DebugUtils.Log("4 Special Case : (Check GuruDifferenceTiming Grounded ____________ a_DifferenceInTiming : " + a_DifferenceInTiming + " GuruDifferenceTiming : " + GuruDifferenceTiming);
                    // Grounded shots divide the penalty by GuruDifferenceTiming first. A penalty
                    // of 20 becomes about 8.03 percent, so strength 60 drops only to about 55.18.
                    // For the same timing, grounded shots therefore lose less strength than lofted
                    // ones.
                    a_DifferenceInTiming = a_DifferenceInTiming / GuruDifferenceTiming;

                    a_oldStrength = Striker.Strength;
                    a_differenceStrength = (Striker.Strength * a_DifferenceInTiming / 100);

                    Striker.Strength = Striker.Strength - a_differenceStrength;

                    float factor = (Striker.Strength * 100 * GuruDifferenceTiming) / a_differenceStrength;
                    a_oldStrength = factor + Striker.Strength;

                    float l_fAfterStr = originalStrength - (originalStrength * a_DifferenceInTiming / 100);

                    DebugUtils.Log("5 Special Case : (Check GuruDifferenceTiming Grounded ____________ Strength : " + l_fAfterStr + " Difference in % : " + a_DifferenceInTiming);
                    DebugUtils.Log("4 Grounded____________ " + Striker.Strength + " + " + a_differenceStrength + " = " + a_oldStrength);
                    DebugUtils.Log("6 Grounded ____a_DifferenceInTiming /= GuruDifferenceTiming;_______ Strength : " + Striker.Strength + "a_Diff : " + a_differenceStrength + " GuruDifferenceTiming: " + GuruDifferenceTiming);

                }
            }
        }
        DebugUtils.Log("3 _________After_____Always!____________ Strength : " + Striker.Strength + " Difference in Timing : " + a_DifferenceInTiming);

        // If any of the three FTUE batting states is Complete, the timing adjustment above is
        // discarded and strength is set to m_Power.
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting,
                                                          CFTUEManager.eFTUEState.BattingGround,
                                                          CFTUEManager.eFTUEStateStatus.Complete)
            ||
            CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting,
                                                          CFTUEManager.eFTUEState.BattingLoft,
                                                          CFTUEManager.eFTUEStateStatus.Complete)
            ||
            CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting,
                                                          CFTUEManager.eFTUEState.BattingGeneralShot,
                                                          CFTUEManager.eFTUEStateStatus.Complete)
            )
        {
            Striker.Strength = m_Power;
        }
    }


    internal void SetGroundShot(bool a_isGrounded = true)
    {
        // Expects Striker.Strength and Striker.Elevation on the 0 to 100 scale that
        // SetDefaultResourceForBatsman produces. The values are rescaled in place, so a second
        // call without resetting them rescales numbers that are already mapped.
        m_ShotTapped = true;
        if (a_isGrounded)
        {
            // Grid positions A3, B3 and C3 select the yorker range of 65 to 75. Every other value,
            // including an unknown one, selects the short range of 49 to 55.
            switch (CGameSettings.m_ExpectedGridPosition)
            {
                case "A3":
                case "B3":
                case "C3":
                    GuruGroundMinTest = m_ForYorkerGroundMin; // For Yorker
                    GuruGroundMaxTest = m_ForYorkerGroundMax;
                    break;
                default:
                    GuruGroundMinTest = m_ForShortGroundMin; // For Others
                    GuruGroundMaxTest = m_ForShortGroundMax;
                    break;
            }
            CGameSettings.ShotType = CGameSettings.EShotType.Grounded;
            m_TestStrengthMin = GuruGroundMinTest;
            m_TestStrengthMax = GuruGroundMaxTest;
            // The stored grounded elevation range is -5 to 40, but the striker's own elevation is
            // then fixed at 2.
            m_TestElevationMin = -5;
            m_TestElevationMax = 40;
            // Strength is mapped linearly into the range. For example, strength 60 gives 60 × 10 /
            // 100 + 65 = 71 for a yorker, or 60 × 6 / 100 + 49 = 52.6 otherwise. When the AI is
            // batting, a strength below 30 is left unmapped.
            if (CGameSettings.IsPlayerBatting)
            {
                Striker.Strength = Striker.Strength * (m_TestStrengthMax - m_TestStrengthMin) / 100 + m_TestStrengthMin;
            }
            else
            {
                if (Striker.Strength >= 30)
                {
                    Striker.Strength = Striker.Strength * (m_TestStrengthMax - m_TestStrengthMin) / 100 + m_TestStrengthMin;

                }

            }
            Striker.Elevation = 2;
        }
        else
        {

            CGameSettings.ShotType = CGameSettings.EShotType.Lofted;

            float l_fLowLimit = m_GuruLoftedMinTest;
            float l_fUpperLimit = m_GuruLoftedMaxTest;

            // The lofted strength range comes from NormaliseInRange, which maps the striker's
            // current strength from the m_MinStrengthValue..100 range onto the lofted limits.
            m_TestStrengthMin = CUtilities.NormaliseInRange(Striker.Strength, m_MinStrengthValue, 100, l_fLowLimit, l_fLowLimit);
            m_TestStrengthMax = CUtilities.NormaliseInRange(Striker.Strength, m_MinStrengthValue, 100, l_fUpperLimit, l_fUpperLimit);

            aElevMin = 16;
            m_TestElevationMin = aElevMin;
            m_TestElevationMax = aElevMax;

            // Elevation is mapped into the 16 to 30 range: 50 becomes 50 × 14 / 100 + 16 = 23. For
            // the AI, strength or elevation below 30 is left as it was.
            if (CGameSettings.IsPlayerBatting)
            {
                Striker.Strength = Striker.Strength * (m_TestStrengthMax - m_TestStrengthMin) / 100 + m_TestStrengthMin;
                Striker.Elevation = Striker.Elevation * (m_TestElevationMax - m_TestElevationMin) / 100 + m_TestElevationMin;
            }
            else
            {
                if (Striker.Strength >= 30)
                {
                    Striker.Strength = Striker.Strength * (m_TestStrengthMax - m_TestStrengthMin) / 100 + m_TestStrengthMin;
                }
                if (Striker.Elevation >= 30)
                {
                    Striker.Elevation = Striker.Elevation * (m_TestElevationMax - m_TestElevationMin) / 100 + m_TestElevationMin;
                }

            }
        }

    }

    internal float GetStrikerTimingPercentage()
    {
        return Striker.GetStrikerTimingPercentage();
    }

    internal void SetShotDirection(Vector3 a_vDirectionalSwipe)
    {
        Striker.ReceiveShotDirection(a_vDirectionalSwipe);
    }

    internal float GetStrikerStrength()
    {
        // This is the only striker getter that tolerates a missing striker; it returns 0 in that
        // case.
        if (Striker != null)
            return Striker.GetStrikerStrength();
        else
            return 0;
    }

    internal float GetStrikerElevationAngle()
    {
        return Striker.GetStrikerElevationAngle();
    }
    internal CBatsmanTimingData GetBatsmanTimingData()
    {
        return Striker.GetStrikerTiming();
    }

    internal Transform GetStrikerTransform()
    {
        return Striker.transform;
    }


    internal void StrikerChangeStateTo(CStrikerState.StateEvents a_StateEvents)
    {
        m_StrikerFSM.ChangeStateTo(a_StateEvents);
    }

    internal void OnBatsmanEntry()
    {
        // When the striker is marked out, the striker FSM receives Entry. Otherwise the
        // non-striker FSM does.
        if (Striker.m_IsBatsmanOut)
        {
            StrikerChangeStateTo(CStrikerState.StateEvents.Entry);
        }
        else
        {
            NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Entry);
        }
    }

    internal void OnBatsmanExit()
    {
        // Mirrors OnBatsmanEntry with Exit: an out striker's FSM exits, otherwise the
        // non-striker's does.
        if (Striker.m_IsBatsmanOut)
        {
            StrikerChangeStateTo(CStrikerState.StateEvents.Exit);
        }
        else
        {
            NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Exit);
        }
    }

    internal void OnStrikerNoneStateInitialization()
    {
        if (Striker != null)
        {
            // Plays the alert animation, then resets the striker now and again one frame later.
            // The bat is reattached only in the delayed pass.
            Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_alert_1, 0, true);
            StartCoroutine(ResetStrikerAfterOneFrame());
            Striker.ResetStriker();
            Striker.SetBasicValues();
        }
    }
    IEnumerator ResetStrikerAfterOneFrame()
    {
        yield return null;

        // Checked again because the striker may be destroyed while the coroutine waits one frame.
        if (Striker != null)
        {
            Striker.ResetStriker();
            Striker.SetBasicValues();
            AttachBat(Striker);
        }


    }
    internal void SetBallTargetPosition(Vector3 a_Vec)
    {
        Striker.SetBallTargetPosition(a_Vec);
    }

    internal void SlideBatsmanTillXContactPosition(float a_BallTravelTime)
    {
        Striker.SlideBatsmanTillXContactPosition(a_BallTravelTime);
    }

    internal void CalculateAndHitTheShot(Vector3 a_BalltapPoint)
    {
        m_BallTravelTime = 0;

        // Both times are read from the ball trajectory at the given z values, so the tap point and
        // the contact point must lie along the delivery's path.
        float a_timeAtBallTapPoint = CGameModuleHandler.Instance.GetBallPointInTrajectoryForZ(a_BalltapPoint.z).m_time;
        float a_timeAtWorldContactPoint = CGameModuleHandler.Instance.GetBallPointInTrajectoryForZ(CGameSettings.m_ShotWorldContactPoint.z).m_time;

        m_BallTravelTime = a_timeAtWorldContactPoint - a_timeAtBallTapPoint;

        // Converts the batsman's hit frame into seconds using the animation frame rate.
        float l_updatedBatsmanHitFrameNumber = CGameFSM.Instance.GetUpdatedBatsmanHitFrameNumber() / (float)CGameSettings.ANIMATION_FRAME_PER_SECOND;

        // When the contact point is not later in flight than the tap point, the animation speed
        // falls back to 1, which also avoids dividing by zero. Otherwise the speed stretches the
        // hit animation to fit the flight time: a 0.5 s hit frame with a 0.25 s travel time gives
        // speed 2.
        if (m_BallTravelTime <= 0.0f)
        {
            CGameSettings.m_BatsmanAnimationTargetSpeed = 1;
        }
        else
        {
            CGameSettings.m_BatsmanAnimationTargetSpeed = l_updatedBatsmanHitFrameNumber / m_BallTravelTime;
        }
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);

        // Fixed updates interleave the two roles: striker FSM, striker, non-striker FSM, then
        // non-striker.
        if (m_StrikerFSM != null) m_StrikerFSM.FixGameUpdate(a_fDeltaTime);
        if (Striker != null) Striker.FixGameUpdate(a_fDeltaTime);
        if (m_NonStrikerFSM != null) m_NonStrikerFSM.FixGameUpdate(a_fDeltaTime);
        if (NonStriker != null) NonStriker.FixGameUpdate(a_fDeltaTime);

    }

    internal void InitiateBattingAIShots()
    {
        Striker.InitiateBattingAIShots();
    }

    internal void CalculateRunningBetweenWicketsTime()
    {
        m_SingleRunTime = 0;
        m_SecondRunTime = 0;
        m_ThirdRunTime = 0;
        m_FourthRunTime = 0;
        Vector3 l_diffOfPosiiton = Vector3.zero;
        Vector3 l_strikerFootSteps = Striker.m_FootSteps.position;

        // Only horizontal distance counts, because y is zeroed. The first run covers the distance
        // from the striker's feet to the non-striker end, plus the run-complete animation time.
        // With 18 m at speed 6 and 0.5 s of animation, that is 3.5 s.
        l_diffOfPosiiton = (CGameSettings.m_CNonStrikerEndAnimationShiftPosition - l_strikerFootSteps);
        l_diffOfPosiiton.y = 0;
        m_SingleRunTime = (l_diffOfPosiiton.magnitude / Striker.Speed) + CGameSettings.m_RunCompleteAnimationTime;


        // Each later run adds one end-to-end leg plus the consecutive-run animation time. With a 3
        // s leg and 0.4 s of animation, the second run is 6.9 s, the third 10.3 s and the fourth
        // 13.7 s.
        l_diffOfPosiiton = (CGameSettings.m_BStrikerEndAnimationShiftPosition - CGameSettings.m_CNonStrikerEndAnimationShiftPosition);
        l_diffOfPosiiton.y = 0;
        float l_fTime = (l_diffOfPosiiton.magnitude / Striker.Speed);
        m_SecondRunTime = m_SingleRunTime + l_fTime + CGameSettings.m_ConsecutiveRunAnimationTime;

        m_ThirdRunTime = m_SecondRunTime + l_fTime + CGameSettings.m_ConsecutiveRunAnimationTime;

        m_FourthRunTime = m_ThirdRunTime + l_fTime + CGameSettings.m_ConsecutiveRunAnimationTime;

    }


    public void SortTeamByBattingData(CMatchDataVO aMatchData)
    {
        // Sorts highest first by the sum of accuracy, ability, elevation and power. For example,
        // 100 + 90 + 80 + 70 gives 340. OrderByDescending keeps players with equal sums in their
        // existing order.
        aMatchData.m_TeamData = aMatchData.m_TeamData.OrderByDescending(delegate(CTeamDataVO aPlayer)
        {
            return aPlayer.m_ModelPlayer.PlayerBatting.Accuracy + aPlayer.m_ModelPlayer.PlayerBatting.Ability + aPlayer.m_ModelPlayer.PlayerBatting.Elevation + aPlayer.m_ModelPlayer.PlayerBatting.Power;
        }).ToList<CTeamDataVO>();
    }


    internal CStrikerState.StateEvents GetStrikerState()
    {
        // Returns the event tag of the FSM's current state, so the FSM must already be in a state.
        return m_StrikerFSM.CurrentState.m_stateEvent;
    }

    internal CNonStrikerState.StateEvents GetNonStrikerState()
    {
        return m_NonStrikerFSM.CurrentState.m_stateEvent;
    }








    public void CheckForConsecutiveOrCompleteRun(bool a_bIsStriker)
    {
        // Acts only after the batsmen have crossed over. A pending consecutive-run flag is
        // consumed into a ConsecutiveRun transition. A human batting side completes the run. For
        // the AI, the run completes when the running score plus one reaches m_BattingAIRuns;
        // otherwise the flag is set, so the next call issues ConsecutiveRun. With a target of 2
        // and a score of 0, the flag is set; the following call runs again; once the score reaches
        // 1, CompleteRun follows.
        if (a_bIsStriker)
        {
            if (CGameSettings.m_bBatsmanCrossOverDone)
            {
                if (CGameSettings.m_bStrikerConsecutiveRun)
                {
                    CGameFSM.Instance.StrikerChangeStateTo(CStrikerState.StateEvents.ConsecutiveRun);

                    CGameSettings.m_bStrikerConsecutiveRun = false;

                }
                else if (CGameSettings.IsPlayerBatting)
                {
                    CGameFSM.Instance.StrikerChangeStateTo(CStrikerState.StateEvents.CompleteRun);

                }
                else
                {


                    if (!CGameSettings.m_bStrikerConsecutiveRun)
                    {
                        // AI
                        if (CGameSettings.m_iStrikerScoreForRunning + 1 == CGameSettings.m_BattingAIRuns)
                        {
                            CGameFSM.Instance.StrikerChangeStateTo(CStrikerState.StateEvents.CompleteRun);

                        }
                        else
                        {
                            CGameSettings.m_bStrikerConsecutiveRun = true;
                        }

                    }
                }
            }

        }
        else
        {
            // Same decision for the non-striker, using its own consecutive-run flag and running
            // score.
            if (CGameSettings.m_bBatsmanCrossOverDone)
            {
                if (CGameSettings.m_bNonStrikerConsecutiveRun)
                {
                 
                    CGameFSM.Instance.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.ConsecutiveRun);
                    CGameSettings.m_bNonStrikerConsecutiveRun = false;

                }
                else if (CGameSettings.IsPlayerBatting)
                {
                   
                    CGameFSM.Instance.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.CompleteRun);

                }
                else
                {


                    if (!CGameSettings.m_bNonStrikerConsecutiveRun)
                    {
                        // AI
                        if (CGameSettings.m_iNonStrikerScoreForRunning + 1 == CGameSettings.m_BattingAIRuns)
                        {
                            CGameFSM.Instance.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.CompleteRun);

                        }
                        else
                        {
                            CGameSettings.m_bNonStrikerConsecutiveRun = true;
                        }

                    }
                }
            }
        }
    }

    internal PerfectRegionAnimationElement PerfectRegionDataForBallVisibility()
    {
        // An index of -1 returns null. Any other index reads the list filled by
        // LoadBattingPerfectRegionData, so that load must already have happened, which OnStart
        // does in the first innings.
        int l_fOut = Striker.GetAnimationIndexForCurrentShotForVisibility();
        if (l_fOut == -1)
        {
            return (null);
        }
        else
        {
            return m_PerfectRegionData.m_lstAnimations[l_fOut];
        }
    }
    #endregion
}
