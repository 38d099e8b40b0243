/*
 * Runs the bowler side of a cricket match. It loads bowler animation data and bowling-AI data from
 * XML text assets, spawns or swaps the bowler object under a holder, and fills the shared
 * CBowlingData before each delivery: release position, bounce point, speed and spin angle. OnStart
 * and SetupAvatar load the animation data and then call ChangeToNewBowler. Frame updates are
 * forwarded to the bowler FSM and to the CBowler component. Trajectory lookups use two key lists,
 * one keyed by z and one by time; both are rebuilt together by the BowlingTrajectoryPointsList
 * setter and searched by binary search. When animation data is in use, CurrentBowlingAnimData must
 * be set before any release position is read from it.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Singleton behaviour that owns the current bowler object. Much of its work reads and writes the
/// global CGameSettings and the CGameModuleHandler.Instance.BowlingData.
/// </summary>
public class CBowlingModuleHandler :  CObjectBehaviourSingleton<CBowlingModuleHandler>
{

	
	/// <summary>
	/// m_minimumSpeed and m_maximumSpeed are overwritten on every non-cheat call to
	/// SetBowlingSpeed, so these initial values only apply before the first delivery.
	/// </summary>
	public float  m_minimumSpeed = 60.0f;
	public float  m_maximumSpeed = 150.0f;
	/// <summary>
	/// Also used as the spin angle for bounce-object deliveries and as the fallback spin attribute
	/// when a bowler has no bowling stats.
	/// </summary>
	public float  m_maxDeviation = 3.0f;  // since we will be using these deviation to full toss so i have just used 3 with out any reason
	/// <summary>
	/// Fallback accuracy, used only when SetAttributeOfBowler receives null attributes.
	/// </summary>
	public float  m_maxAccuracy = 60.0f;
	/// <summary>
	/// Fallback speed for bowlers without stats. It is reset to 80 whenever a bounce-object
	/// delivery is set up.
	/// </summary>
	public float  m_currentSpeed = 80.0f;

	public CBowlingFSM         m_BowlerFSM;
	public CBowlingAIRegionData m_BowlingAIRegionData;
	public GameObject          m_bowlerHolder;
	private GameObject          m_bowlerInstance;
	
	public bool                m_bSwingBothSides      = true;
	public float               m_RunRateToTest        = 7.0f;
	/// <summary>
	/// Passed to BowlingAI.GetSpeedToBowl as the allowed speed spread for AI deliveries.
	/// </summary>
	public float               m_MaxDeviationOfSpeedForAI = 5.0f;

	/// <summary>
	/// Input range of raw bowling stats. Speed, spin ability and accuracy are all normalised from
	/// [m_MinAttribute, m_MaxAttribute]; m_MinAttribute defaults to 0.
	/// </summary>
	public float               m_MinAttribute;
	public float               m_MaxAttribute = 150.0f;

	/// <summary>
	/// Output range for the spin deviation angle in GetOutputAngleToUse. The result is applied
	/// symmetrically as plus or minus this value.
	/// </summary>
	public float               m_MinSpin      = 0.0f;
	public float               m_MaxSpin      = 25.0f;
	public float               m_BallHeightForWideBall;

	/// <summary>
	/// Pitch deviation range for GetOutputAccuracyToUse. The maximum is the output for the lowest
	/// accuracy stat.
	/// </summary>
	public float               m_MaxPitchDeviation = 1f;
	public float               m_MinPitchDeviation = .01f;
	
	private CBowler 			m_CurrentBowlerRef;
	
	private Vector3            m_bowlerDefaultPosition;
	private Vector3            m_bowlerRunningStartPosition; // this is bowler staring position before it runz 
	
	/// <summary>
	/// The two AI XML assets are loaded lazily from Resources in LoadBowlingAIData2 when they have
	/// not been assigned in the inspector.
	/// </summary>
	[HideInInspector]
	public TextAsset                 m_bowlingAIXMLFile;
	[HideInInspector]	
	public TextAsset        		m_bowlingAIPitchingXMLFile;

	public List<CBowlingAIData>      m_BowlingAIData;
	public CBowlingAIBallPitchingData m_BallPitchingData;

	/// <summary>
	/// Fixed grid data used instead of the AI when m_bOverriddingBallData is set. m_bTestMinSpeed
	/// and m_bTestMinAngle choose the min or max end of its speed and angle. The row and column
	/// select the pitching region.
	/// </summary>
	public CBowlerGridData           m_OverriddingBallData = new CBowlerGridData();
	public bool                      m_bOverriddingBallData;
	public bool                      m_bTestMinSpeed;
	public bool                      m_bTestMinAngle;
	public int                       m_iOverriddingGridRow;
	public int  					 m_iOverriddingGridColumn;
	public int                       m_MaxRow = 10;
	public int                       m_MaxCol = 7;

	private CBowlingAI			     m_bowlingAI; 

	/// <summary>
	/// When m_UseBallBounceObject is set and this object exists, its transform position becomes the
	/// bounce point in SetupAIBowlingData.
	/// </summary>
	public GameObject m_BallBounceObject;
	public bool m_UseBallBounceObject;

	public float m_PitchDevaition = 1f;

	public bool m_ForcePitchDeviation;

    public List<CBowlingAnimData> m_bowlingAnimationData;
	public TextAsset itemXMLFile;
	public CBowlingAnimData CurrentBowlingAnimData;
	public IEnumerator<KeyValuePair<float, CBallPositionNTime>> BowlingTrajectoryPointsEnumerator;

	public List<CBowlingAnimData> BowlingAnimationData
	{
		get
		{
			return m_bowlingAnimationData;
		}
	}

    /// <summary>
    /// Deserialises the whole list of CBowlingAnimData from itemXMLFile and replaces
    /// m_bowlingAnimationData. If no asset is assigned, the resource path depends on whether the
    /// user is batting, so callers set itemXMLFile to null first to force that choice to be made
    /// again.
    /// </summary>
    private void LoadBowlingAnimationData()
	{
		if(itemXMLFile == null)
		{

			if(CTossPage.instance.m_isUserBatting)
			{
                itemXMLFile = (TextAsset)Resources.Load(CGameSettings.BowlingAnimationDataFilePathAI, typeof(TextAsset));
	        }
			else
			{
                itemXMLFile = (TextAsset)Resources.Load(CGameSettings.BowlingAnimationDataFilePath, typeof(TextAsset));
			}
		}
        XmlSerializer serializer = new XmlSerializer(typeof(List<CBowlingAnimData>));
		using(StringReader reader = new StringReader(itemXMLFile.text))
        {
            List <CBowlingAnimData>  listOfItem = serializer.Deserialize(reader) as List<CBowlingAnimData>;
            for (int indexOfItem = 0; indexOfItem < listOfItem.Count; indexOfItem++)
            {
                // Convert into unity space.

                CBowlingAnimData data = listOfItem[indexOfItem];
                // Release positions are converted into Unity space and keep their height. Start
                // positions are converted and then pinned to y = 0 so the run-up starts on the
                // ground plane.
                data.m_ReleasePostionAroundWicket = CUtilities.ConvertMartinThomasVectorsToUnityVectors(data.m_ReleasePostionAroundWicket);
                data.m_ReleasePostionOverWicket = CUtilities.ConvertMartinThomasVectorsToUnityVectors(data.m_ReleasePostionOverWicket);

                data.m_StartPositionAroundWicket = CUtilities.ConvertMartinThomasVectorsToUnityVectors(data.m_StartPositionAroundWicket);
                data.m_StartPositionAroundWicket.y = 0f;
                data.m_StartPositionOverWicket = CUtilities.ConvertMartinThomasVectorsToUnityVectors(data.m_StartPositionOverWicket);
                data.m_StartPositionOverWicket.y = 0f;
                
           }
            //Add the populated  into list
            m_bowlingAnimationData = listOfItem;
        }
		
	}
	/// <summary>
	/// Returns true for null data, NONE, both fast animations and all three medium animations. Only
	/// the spin animations return false, so a bowler with no animation data is treated as fast
	/// here.
	/// </summary>
	public bool IsCurrentBowlerIsFastBowler()
    {
		if(CurrentBowlingAnimData == null ||
			CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.NONE ||
			CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.Fast_Bowler_Left || 
            CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.Fast_Bowler_Right ||
            CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.MEDIUM_START ||
            CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.Medium_Bowler_Left ||
            CurrentBowlingAnimData.m_Animation == CAnimationEnums.BowlerAnimation.Medium_Bowler_Right)
        {
			return true;
        }
        return false;
    }
	
	/// <summary>
	/// Returns the first entry whose animation matches, or null if none does.
	/// </summary>
	private CBowlingAnimData GetBowlingAnimationData(CAnimationEnums.BowlerAnimation aAnim)
	{
		return BowlingAnimationData.FirstOrDefault(data => data.m_Animation == aAnim);
	}

    /// <summary>
    /// Only handed bowler types map to an animation. The unhanded Fast, Medium, LegSpin and OffSpin
    /// values fall to NONE.
    /// </summary>
    private CAnimationEnums.BowlerAnimation ConvertToBowlingAnimationEnum(CIGModelPlayer.EBowlerType eBowlerType)
    {
        switch (eBowlerType)
        {
            case CIGModelPlayer.EBowlerType.Fast_LH:
                return CAnimationEnums.BowlerAnimation.Fast_Bowler_Left;
            case CIGModelPlayer.EBowlerType.Fast_RH:
                return CAnimationEnums.BowlerAnimation.Fast_Bowler_Right;
            case CIGModelPlayer.EBowlerType.Medium_LH:
                return CAnimationEnums.BowlerAnimation.Medium_Bowler_Left;
            case CIGModelPlayer.EBowlerType.Medium_RH:
                return CAnimationEnums.BowlerAnimation.Medium_Bowler_Right;
            case CIGModelPlayer.EBowlerType.OffSpin_LH:
                return CAnimationEnums.BowlerAnimation.Off_Spin_Bowler_Left;
            case CIGModelPlayer.EBowlerType.OffSpin_RH:
                return CAnimationEnums.BowlerAnimation.Off_Spin_Bowler_Right;
            case CIGModelPlayer.EBowlerType.LegSpin_LH:
                return CAnimationEnums.BowlerAnimation.Leg_Spin_Bowler_Left;
            case CIGModelPlayer.EBowlerType.LegSpin_RH:
                return CAnimationEnums.BowlerAnimation.Leg_Spin_Bowler_Right;
            default:
                return CAnimationEnums.BowlerAnimation.NONE;
        }

    }

	/// <summary>
	/// Looks up the CBowler component on every access and returns null while no bowler instance
	/// exists.
	/// </summary>
	public CBowler Bowler
	{
		get
		{
			return m_bowlerInstance != null?m_bowlerInstance.GetComponent<CBowler>():null;

		}
		
	}

	public CBowler CurrentBowlerRef
	{
		get
		{
			return m_CurrentBowlerRef;
		}
		set
		{
            m_CurrentBowlerRef = value;
		}

	}
    /// <summary>
    /// Keys of the z-indexed trajectory in dictionary enumeration order. BinarySearch in
    /// GetBallPointInTrajectoryForZ expects them ascending, so the points must be added in
    /// increasing z.
    /// </summary>
    public List<float> m_IndexList;
	private Dictionary<float, CBallPositionNTime> m_listOfBowlingTrajectoryPoints;
	/// <summary>
	/// Replacing the trajectory rebuilds both the z index and the time index from the new
	/// dictionary. A null value throws at Keys.
	/// </summary>
	public  Dictionary<float, CBallPositionNTime> BowlingTrajectoryPointsList
	{
		set
		{
			if(m_listOfBowlingTrajectoryPoints != null)
			{
				m_listOfBowlingTrajectoryPoints.Clear();
				m_listOfBowlingTrajectoryPoints = null;
			}
			if (m_IndexList != null)
			{
				m_IndexList.Clear();
				m_IndexList = null;
			}
			m_listOfBowlingTrajectoryPoints = value;
            m_IndexList = new List<float>(m_listOfBowlingTrajectoryPoints.Keys);
			SetTimeDictionary(value);
		}
	}

	public List<float> m_IndexListTime;
	private Dictionary<float, CBallPositionNTime> m_listOfBowlingTrajectoryPointsWithTime;

	/// <summary>
	/// Builds a time-keyed view holding the first point for each distinct m_time, in enumeration
	/// order. Consecutive repeats are skipped through lastTimeKey and later repeats through
	/// ContainsKey. For example, times 0, 0, 0.1, 0.1, 0.2 give keys 0, 0.1 and 0.2, each mapped to
	/// its first point.
	/// </summary>
	void SetTimeDictionary(Dictionary<float, CBallPositionNTime> aDictionary)
	{
		if(m_listOfBowlingTrajectoryPointsWithTime != null)
		{
			m_listOfBowlingTrajectoryPointsWithTime.Clear();
			m_listOfBowlingTrajectoryPointsWithTime = null;
		}
		if (m_IndexListTime != null)
		{
			m_IndexListTime.Clear();
			m_IndexListTime = null;
		}
		m_listOfBowlingTrajectoryPointsWithTime = new Dictionary<float, CBallPositionNTime>();
		m_IndexListTime = new List<float>();
        float timeKey = -1;
        float lastTimeKey = -1;
		foreach(var pair in aDictionary)
        {
			timeKey = pair.Value.m_time;
            if (timeKey != lastTimeKey)
            {
				if (!m_listOfBowlingTrajectoryPointsWithTime.ContainsKey(timeKey))
				{
                    m_listOfBowlingTrajectoryPointsWithTime.Add(timeKey, pair.Value);
					lastTimeKey = timeKey;
					m_IndexListTime.Add(timeKey);
				}
			}
        }
	}
	public Dictionary<float, CBallPositionNTime> GetBowlingTrajectoryPointsList()
	{
		return m_listOfBowlingTrajectoryPoints;
	}

	/// <summary>
	/// Returns the point for an exact z key. Otherwise it returns the point at the first key
	/// greater than z, clamped to the last key. BinarySearch returns ~i for insertion point i, and
	/// negating that gives i + 1. For keys [0, 1, 2]: z = 0.5 gives -2, then 2, so key 1 is used; z
	/// = 5 gives -4, then 4, which clamps to key 2. The list must not be empty.
	/// </summary>
	public CBallPositionNTime GetBallPointInTrajectoryForZ(float a_zPosition)
	{
		
		int index = m_IndexList.BinarySearch(a_zPosition);
		if(index < 0)
        {
			index = -1 * index;
			if(index >= m_IndexList.Count)
			{
				index = m_IndexList.Count - 1;
				return m_listOfBowlingTrajectoryPoints[m_IndexList[index]];
			}
			return m_listOfBowlingTrajectoryPoints[m_IndexList[index - 1]];
		}
		else
		{
			if(index >= m_IndexList.Count)
			{
				index = m_IndexList.Count - 1;
				return m_listOfBowlingTrajectoryPoints[m_IndexList[index]];
			}
			return m_listOfBowlingTrajectoryPoints[m_IndexList[index]];
		}
		
	}
	/// <summary>
	/// Same lookup as GetBallPointInTrajectoryForZ, but over the time index built by
	/// SetTimeDictionary. For example, with time keys [0, 0.1, 0.2], a time of 0.05 returns the 0.1
	/// point.
	/// </summary>
	public CBallPositionNTime GetBallPointInTrajectoryForTime(float a_Time)
	{
		int index = m_IndexListTime.BinarySearch(a_Time);
		if (index < 0)
		{
			index = -1 * index;
			if (index >= m_IndexListTime.Count)
			{
				index = m_IndexListTime.Count - 1;
				return m_listOfBowlingTrajectoryPointsWithTime[m_IndexListTime[index]];
			}
			return m_listOfBowlingTrajectoryPointsWithTime[m_IndexListTime[index - 1]];
		}
		else
		{
			if (index >= m_IndexListTime.Count)
			{
				index = m_IndexListTime.Count - 1;
				return m_listOfBowlingTrajectoryPointsWithTime[m_IndexListTime[index]];
			}
			return m_listOfBowlingTrajectoryPointsWithTime[m_IndexListTime[index]];
		}

    }
		

	

	/// <summary>
	/// Creates the CBowlingAI on first access and reuses it afterwards.
	/// </summary>
	public CBowlingAI BowlingAI {
		get {
			if (m_bowlingAI == null)
				m_bowlingAI = new CBowlingAI ();
			return m_bowlingAI;
		}
	}


	public override void Initialize ()
	{		
		base.Initialize ();
		
	}
	/// <summary>
	/// Bowler.DoStart runs first, so a bowler instance must already exist. In the first innings,
	/// the default position, the FSM and the region data are reset, and the animation asset is
	/// cleared so its path is chosen again from the toss. Later innings reload the asset already
	/// held.
	/// </summary>
	protected override void OnStart ()
	{
		base.OnStart ();
		Bowler.DoStart();
		#region Bowler
		if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
        {
			m_bowlerDefaultPosition = Vector3.zero;

			m_BowlerFSM.Init();
			m_BowlingAIRegionData.DoStart();
			itemXMLFile = null;
			LoadBowlingAnimationData();
		}
		else
        {
			LoadBowlingAnimationData();
		}
		#endregion Bowler
		
	}



	/// <summary>
	/// Both branches clear and reload the animation data. The bowler reference is then dropped
	/// without being destroyed, and ChangeToNewBowler builds the bowler for the current match data.
	/// </summary>
	public override IEnumerator SetupAvatar ()
	{
		base.SetupAvatar();

		CGameSettings.LoadingText = "Bowler Shining the ball";
		if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
			itemXMLFile = null;
			LoadBowlingAnimationData();
		}
		else
		{
			itemXMLFile = null;
			LoadBowlingAnimationData();
		}
		// With the reference cleared, SwapToNewBowler in ChangeToNewBowler receives null as the
		// current bowler.
		m_bowlerInstance = null;
		DebugUtils.Log( "&&&&&&&&&&&&&&&&&&&&&& Bowler is null 1");

		ChangeToNewBowler();

		yield return null;
	}

	/// <summary>
	/// Sets up a nets session. It loads the generic bowler prefab asynchronously, builds a
	/// one-player match record for the nets team using the chosen hand and tier, instantiates and
	/// dresses the bowler, and then looks up animation data as in ChangeToNewBowler.
	/// </summary>
	public override IEnumerator SetupAvatarForNets ()
	{
		base.SetupAvatarForNets();

		CGameSettings.LoadingText = "Bowler Shining the ball";
		if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
			itemXMLFile = null;
			LoadBowlingAnimationData();
		}
		else
		{
			itemXMLFile = null;
			LoadBowlingAnimationData();
		}
		m_bowlerInstance = null;
		DebugUtils.Log( "&&&&&&&&&&&&&&&&&&&&&& Bowler is null 2");

		CGameSettings.m_UseBowlerAnimationData = true;

		ResourceRequest request = Resources.LoadAsync("MainCharacters/bowler_generic");

		yield return request;



		CMatchDataVO data = new CMatchDataVO();

		CIGTeam iGTeam = CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.m_NetsTeamID);
		data.m_TeamId = CGameFSM.Instance.m_NetsTeamID;
		data.m_TeamFullName = iGTeam.m_strTeamName;
		data.m_strDressName = iGTeam.m_strAssetExtension;
		data.m_TeamName = iGTeam.m_strScroeBoardName;
		data.m_TeamData = new List<CTeamDataVO>();

		// choose a deault fielder.
		CIGModelPlayer player = CGameFSM.Instance.GetBowlerModelForNets();

		CTeamDataVO data1 = new CTeamDataVO();
		data1.m_ModelPlayer = new CIGModelPlayer(player);
		data.m_TeamData.Add(data1);


		data1.ModelPlayer.PlayerModelDetail.BowlingHand = CGameFSM.Instance.m_NetsBowlerHanded;
		data1.ModelPlayer.BowlingTier = CGameFSM.Instance.m_NetsBowlerTier;
		// The level enum value is the tier value times three; for example, tier 2 becomes level
		// value 6.
		data1.ModelPlayer.BowlingLevelType = (CIGModelPlayer.EPlayerLevel)((int)CGameFSM.Instance.m_NetsBowlerTier * 3);

		data1.ModelPlayer.SetBatsmanDataBytier();
		data1.ModelPlayer.SetBowlingDataByTier();
		data1.ModelPlayer.SetFieldingDataByTier();


		CBowler newFielder = (Instantiate(request.asset) as GameObject).GetComponent<CBowler>();
		newFielder.IGPlayer.m_iID = data1.m_ModelPlayer.m_iID;
		newFielder.name = data1.m_ModelPlayer.m_strPlayerName;
		data .SetFielderData(newFielder, CGameFSM.Instance.IsUserTeam(data));


		newFielder.MakeBowlerPlayer(data.m_strDressName, newFielder.IGPlayer.m_eBowlingTier, CGameFSM.Instance.IsUserTeam(data));

		
		
		SetNewBowlerInstance(newFielder.gameObject);
		
		SetAttributeOfBowler(newFielder.IGPlayer.PlayerBowling);
		
		ApplyShadowBasedOnTheStadiumMode(newFielder);
		

		
		CGameSettings.CurrentBowlerType = Bowler.IGPlayer.m_PlayerBowlerType;
		
		
		

		// Cleared so the lookup always runs for the new bowler. If no entry matches, animation
		// data is switched off and release positions fall back to the CGameSettings vectors.
		CurrentBowlingAnimData = null;
		if(CGameSettings.m_UseBowlerAnimationData)
		{
			
			if(CurrentBowlingAnimData == null || CurrentBowlingAnimData == null)
			{
				CurrentBowlingAnimData = GetBowlingAnimationData(ConvertToBowlingAnimationEnum(Bowler.IGPlayer.PlayerBowlerType));
				if(CurrentBowlingAnimData == null || CurrentBowlingAnimData == null)
				{
					DebugUtils.Log( "Data for bowler type : " + Bowler.IGPlayer.PlayerBowlerType + " does not exist currently ");
					CGameSettings.m_UseBowlerAnimationData = false;
					
				}
			}
		}

		yield return null;
	}

	/// <summary>
	/// Parents the bowler under m_bowlerHolder at the default position. CurrentBowlerRef changes
	/// only when the object has a CBowler component; otherwise the previous reference is kept.
	/// </summary>
	void SetNewBowlerInstance(GameObject gameObject)
	{
		m_bowlerInstance = gameObject;
		m_bowlerInstance.transform.parent = m_bowlerHolder.transform;
		m_bowlerInstance.transform.position = m_bowlerDefaultPosition;
		if(gameObject != null)
		{
			CBowler cBowler =  gameObject.GetComponent<CBowler>();
			if(cBowler != null)
			{
				CurrentBowlerRef =cBowler;
			}
		}
	}
	

	public override void DestroyAvatar()
	{
		base.DestroyAvatar();
		
		DestroyBowler();
	}
	
	
	/// <summary>
	/// Order of teardown: the ball handler's Reparent runs first, then the bowler is stopped, then
	/// its GameObject is destroyed and the reference cleared.
	/// </summary>
	private void DestroyBowler()
	{
		if(CGameFSM.ModuleHandler != null && CGameFSM.ModuleHandler.GetBallModuleHandler() != null)
		{
			CGameFSM.ModuleHandler.GetBallModuleHandler().Reparent();
		}
		if(Bowler != null)
		{
			Bowler.DoStop();
		}
		if(m_bowlerInstance != null && m_bowlerInstance.gameObject != null)
		{				
			GameObject.Destroy(m_bowlerInstance.gameObject);
			m_bowlerInstance = null;
			DebugUtils.Log( "&&&&&&&&&&&&&&&&&&&&&& Bowler is null 3");
		}
		
		
	}

	/// <summary>
	/// Stadium IDs 4 and 5 keep the night shadow and lose the real-time shadow; every other stadium
	/// keeps the real-time shadow. The bowler ends up with at most one of the two shadow objects.
	/// </summary>
	private void ApplyShadowBasedOnTheStadiumMode(CBowler a_Bowler)
	{
		if(CGameSettings.CurrentStadiumID == 4 || CGameSettings.CurrentStadiumID == 5)
		{
			if(a_Bowler != null && a_Bowler.m_RealTimeShadowObject != null)
			{
				GameObject.Destroy(a_Bowler.m_RealTimeShadowObject);
			}
		}
		else
		{
			if(a_Bowler != null && a_Bowler.m_NightShadowObject != null)
			{
				GameObject.Destroy(a_Bowler.m_NightShadowObject);
			}
		}
	}
	/// <summary>
	/// Forwards the frame delta to the FSM and then to the bowler, each only when present.
	/// </summary>
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
		if(m_BowlerFSM != null)
			m_BowlerFSM.GameUpdate(a_fDeltaTime);
		if(Bowler != null)
			Bowler.GameUpdate(a_fDeltaTime);
		
	}
	
	/// <summary>
	/// State changes are ignored while m_bBowlerFielding is set.
	/// </summary>
	internal void ChangeStateTo (CBowlingState.EStateEvents a_stateEvent)
	{
		if(m_bBowlerFielding)
			return;
		m_BowlerFSM.ChangeStateTo(a_stateEvent);
	}

	/// <summary>
	/// Null attributes are replaced by a default built from the fallback fields. BowlingData then
	/// gets its own new CPlayerBowling holding the player's speed, accuracy and ability, so later
	/// per-delivery speed edits to BowlingData leave the player's stats unchanged.
	/// </summary>
	void SetAttributeOfBowler(CPlayerBowling aBowlingAttributes)
	{

		if (aBowlingAttributes == null)
		{
			aBowlingAttributes = new CPlayerBowling() {m_fSpeed = m_currentSpeed, m_fAccuracy = m_maxAccuracy, m_fSpin = m_maxDeviation};
		}
		if (Bowler != null)
		{
			Bowler.IGPlayer.PlayerBowling = aBowlingAttributes;
			CGameModuleHandler.Instance.BowlingData.BowlingAttributes  = new CPlayerBowling() {m_fSpeed = Bowler.IGPlayer.PlayerBowling.Speed, m_fAccuracy = Bowler.IGPlayer.PlayerBowling.Accuracy, m_fSpin = Bowler.IGPlayer.PlayerBowling.Ability};
		}
	}
    

	/// <summary>
	/// Reads bowling-AI XML from BowlingAIXMLdata when it holds text, otherwise from the resource
	/// asset. It converts tier and bowler-type strings into enums, stamps each grid cell with its
	/// row and column, and then deserialises the pitching-region data, which GetRegionRect depends
	/// on.
	/// </summary>
	public void LoadBowlingAIData2()
    {
		string pXMLText = string.Empty;
		if(string.IsNullOrEmpty(BowlingAIXMLdata.Instance.BowlingAIXMLFile))
        {
			if (m_bowlingAIXMLFile == null)
			{
				m_bowlingAIXMLFile = (TextAsset)Resources.Load(CGameSettings.BowlingAIFilePath, typeof(TextAsset));
			}
			pXMLText = m_bowlingAIXMLFile.text;
		}
		else
        {
            pXMLText = BowlingAIXMLdata.Instance.BowlingAIXMLFile;
        }
        XmlSerializer serializer = new XmlSerializer(typeof(List<CBowlingAIData>));
		using (StringReader reader = new StringReader(pXMLText))
		{
			m_BowlingAIData = serializer.Deserialize(reader) as List<CBowlingAIData>;
				for (int indexOfItem = 0; indexOfItem < m_BowlingAIData.Count; indexOfItem++)
				{
					m_BowlingAIData[indexOfItem].m_tier = CUtilities.ConvertStringToEnum<CIGModelPlayer.EPlayerTier>(m_BowlingAIData[indexOfItem].m_bowlerCategory);
					for (int indexOfChild = 0; indexOfChild < m_BowlingAIData[indexOfItem].m_listOfBowlerCategories.Count; indexOfChild++)
					{

						m_BowlingAIData[indexOfItem].m_listOfBowlerCategories[indexOfChild].m_type = CUtilities.ConvertStringToEnum<CIGModelPlayer.EBowlerType>(m_BowlingAIData[indexOfItem].m_listOfBowlerCategories[indexOfChild].m_eBowlerType);
						for (int i = 0; i < m_BowlingAIData[indexOfItem].m_listOfBowlerCategories[indexOfChild].m_listOfGridRowData.Count; i++)
						{
							for (int j = 0; j < m_BowlingAIData[indexOfItem].m_listOfBowlerCategories[indexOfChild].m_listOfGridRowData[i].m_listOfGridData.Count; j++)
							{
								// Indices come from list position, so the third cell of the second
								// row gets m_row = 1 and m_col = 2.
								m_BowlingAIData[indexOfItem].m_listOfBowlerCategories[indexOfChild].m_listOfGridRowData[i].m_listOfGridData[j].m_row = i;
								m_BowlingAIData[indexOfItem].m_listOfBowlerCategories[indexOfChild].m_listOfGridRowData[i].m_listOfGridData[j].m_col = j;

							}
						}
					}
				}
		}

		if (m_bowlingAIPitchingXMLFile == null)
		{
			m_bowlingAIPitchingXMLFile = (TextAsset)Resources.Load(CGameSettings.BowlingAIPitchFilePath, typeof(TextAsset));
		}

		serializer = new XmlSerializer(typeof(CBowlingAIBallPitchingData));
		using (StringReader reader = new StringReader(m_bowlingAIPitchingXMLFile.text))
		{
			m_BallPitchingData = serializer.Deserialize(reader) as CBowlingAIBallPitchingData;
		}

	}
	
	internal void ResetBowlerToZero()
	{
		Bowler.BowlerPosition = Vector3.zero;
	}

	/// <summary>
	/// Clears the fielding flag and destroys the bowler object.
	/// </summary>
	protected override void OnStop ()
	{
		base.OnStop ();
		m_bBowlerFielding = false;
		GameObject.Destroy(m_bowlerInstance);
	}

	/// <summary>
	/// Moves the bowler to the run-up start for the given side, then places the non-striker on the
	/// opposite side. It does nothing without a bowler or animation data, and any other side value
	/// keeps the current position.
	/// </summary>
	internal void SetBowlerSide(CBowlingData.EBowlingSide a_side)
	{
		if(Bowler == null)
		{
			DebugUtils.Log( "Bowler is null !!!");
			return;
		}
		if(CurrentBowlingAnimData == null)
		{
			DebugUtils.Log( "CurrentBowlingAnimData is null");
			return;
		}
		
		Vector3 startPosition = Bowler.BowlerPosition;
		switch(a_side)
		{
		case CBowlingData.EBowlingSide.RoundTheWicket:
			startPosition = CurrentBowlingAnimData.m_StartPositionAroundWicket;
			break;
		case CBowlingData.EBowlingSide.OverTheWicket:
			startPosition = CurrentBowlingAnimData.m_StartPositionOverWicket;
			break;
			
		}
		Bowler.BowlerPosition = startPosition;
		CGameFSM.ModuleHandler.SetNonStrikerPositionOppositeToBowlerBowlingSide();
	}
	
	/// <summary>
	/// Position is zeroed and rotation reset before the over-the-wicket start is applied. Without
	/// animation data, the CGameSettings default is used.
	/// </summary>
	internal void SetBowlerPosition()
	{
		if(Bowler != null)
		{
			Bowler.BowlerPosition = Vector3.zero;
			Bowler.m_Transform.rotation = Quaternion.identity;
			Bowler.BowlerPosition = CurrentBowlingAnimData != null ? CurrentBowlingAnimData.m_StartPositionOverWicket : CGameSettings.m_vecOverWicketStart;
		}
	}

	/// <summary>
	/// Returns only the position of the trajectory point chosen by GetBallPointInTrajectoryForZ for
	/// this z.
	/// </summary>
	public Vector3 GetBallPositionAsPerBatingGrid(float a_zPosition)
	{
		Vector3 ballPos = Vector3.zero;

		CBallPositionNTime data = GetBallPointInTrajectoryForZ(a_zPosition);
		ballPos = data.m_position;

		return ballPos;
	}

	#region********************     NEW Implemetation For Cheat Binding   By Support  ***************
	/// <summary>
	/// While true, ChangeStateTo ignores bowler FSM events; OnStop clears it.
	/// </summary>
	public bool m_bBowlerFielding { get; set; }
	#endregion ********************     NEW Implemetation For Cheat Binding   By Support  ***************
	
	
	protected override void OnLateGameUpdate (float a_fDeltaTime)
	{
		base.OnLateGameUpdate (a_fDeltaTime);
		if(m_BowlerFSM != null)
			m_BowlerFSM.LateGameUpdate(a_fDeltaTime);
	}
	
	protected override void OnFixGameUpdate (float a_fDeltaTime)
	{
		base.OnFixGameUpdate (a_fDeltaTime);
		if(m_BowlerFSM != null)
			m_BowlerFSM.FixGameUpdate(a_fDeltaTime);
	}

	
	/// <summary>
	/// Sets the release point for the chosen side: the CGameSettings vector, replaced by the
	/// animation release point when animation data is on. Other side values leave startPosition
	/// unchanged. CurrentBowlingAnimData must be non-null while the flag is set.
	/// </summary>
	public void SetBowlerDataStartPosition()
	{
		CBowlingData bowlingData = CGameModuleHandler.Instance.BowlingData;
		if(bowlingData.bowlingSide == CBowlingData.EBowlingSide.OverTheWicket)
		{
			bowlingData.startPosition = CGameSettings.m_vecOverWicketStart;
			if(CGameSettings.m_UseBowlerAnimationData)
			{
                bowlingData.startPosition = CurrentBowlingAnimData.m_ReleasePostionOverWicket;
				
			}
		}
		else if(bowlingData.bowlingSide == CBowlingData.EBowlingSide.RoundTheWicket)
		{
			bowlingData.startPosition = CGameSettings.m_vecRoundTheWicket;
			if(CGameSettings.m_UseBowlerAnimationData)
			{
                bowlingData.startPosition = CurrentBowlingAnimData.m_ReleasePostionAroundWicket;
			}
		}
	}

	/// <summary>
	/// The row indexes the region containers and the column indexes the regions in that row.
	/// Callers use the rect's x as world x and its y as world z.
	/// </summary>
	public Rect GetRegionRect(int aRow, int aCol)
    {
		return m_BallPitchingData.m_lisOfBallPitchingRegionContainer[aRow].m_lisOfBallPitchingRegion[aCol].m_region;
    }

    /// <summary>
    /// Builds a test delivery from the override grid data: min or max speed, the over-the-wicket
    /// release point, a bounce at the centre of the chosen region, min or max spin angle, and an
    /// end point projected from that bounce.
    /// </summary>
    public void SetOverriddingBowlingData()
    {
        CBowlingData bowlingData = CGameModuleHandler.Instance.BowlingData;
        bowlingData.BowlingAttributes.Speed = (m_bTestMinSpeed) ? m_OverriddingBallData.m_speedMin : m_OverriddingBallData.m_speedMax;

		
		bowlingData.startPosition = CGameSettings.m_vecOverWicketStart;

		if(CGameSettings.m_UseBowlerAnimationData)
		{
            bowlingData.startPosition = CurrentBowlingAnimData.m_ReleasePostionOverWicket;
		}
			
		Rect aRect = GetRegionRect(m_iOverriddingGridRow,m_iOverriddingGridColumn);

		bowlingData.BouncePosition = new Vector3(aRect.center.x, 0f, aRect.center.y);

        float spinAngle = (m_bTestMinAngle) ? m_OverriddingBallData.m_angleMin : m_OverriddingBallData.m_angleMax;
        bowlingData.SpinAngle = spinAngle;

        // Calculate Support Ball Trejectories to calculate the deviation factor   
        bowlingData.endPosition = CalculationOfExpectedEndPoint(bowlingData); // just for the sake of incomplete data so that it does not create null exception 

    }

    /// <summary>
    /// Projects the expected end point from the bounce position along the spin angle over the fixed
    /// CGameSettings test distance.
    /// </summary>
    public Vector3 CalculationOfExpectedEndPoint(CBowlingData BowlingData)
    {
        float value = CGameSettings.m_fDistaceToTestForEndPoint;


        Vector3 expectedEndPosition = RotatedVector(BowlingData.BouncePosition, BowlingData.SpinAngle, value);
        return expectedEndPosition;

    }

    /// <summary>
    /// Angle is in degrees from the +z axis toward +x, and height comes from CGameSettings. For
    /// example, root (0, 0, 10) with angle 30 and distance 2 gives x = 1 and z ≈ 11.73.
    /// </summary>
    public static Vector3 RotatedVector(Vector3 aRootPostion, float aAngle, float aDistance)
    {
        Vector3 rotatedVector = Vector3.zero;

        rotatedVector.x = aRootPostion.x + Mathf.Sin(aAngle * Mathf.Deg2Rad) * aDistance;
        rotatedVector.y = CGameSettings.SecondTrajectoryEndPostion.y;
        rotatedVector.z = aRootPostion.z + Mathf.Cos(aAngle * Mathf.Deg2Rad) * aDistance;
        return rotatedVector;
    }


    /// <summary>
    /// Weighted average of three parts stat to one part 150. A stat of 90 gives (270 + 150) / 4 =
    /// 105, 60 gives 82.5, and 150 stays 150.
    /// </summary>
    public float GetBowlingSpeedfromStats(float BowlingSpeedfromStats)
    {
        // alternatively we are using the law of average building a config of our own
        float percentBasedOnStats = (3 * BowlingSpeedfromStats + 150f) / 4;
        return percentBasedOnStats; 
    }
	/// <summary>
	/// value is a 0–1 input. With the speed cheat on, this only logs and keeps the existing speed.
	/// </summary>
	internal void SetBowlingSpeed(float value)
    {
	 if(CDebugSettings.Instance.m_SpeedCheatOn)
		{
			DebugUtils.Log("Ball Speed = " + CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed, 8, DebugCategory.ALL);
		}
		else
		{
        // Spinners and fast bowlers use different ranges. Spinners span from 60 up to the
        // stat-based ceiling; fast and medium bowlers span from 80% of their speed stat up to a
        // stats-based ceiling.
        if (! IsCurrentBowlerIsFastBowler())
        {


            // For spinners m_maximumSpeed is a stat-based value and m_minimumSpeed the 60 floor,
            // set again on every call so a fast bowler's range does not carry over.
            m_minimumSpeed = 60.0f;
            m_maximumSpeed = GetBowlingSpeedfromStats(Bowler.IGPlayer.PlayerBowling.Speed);
            float baseSpeed = CUtilities.NormaliseInRange(Bowler.IGPlayer.PlayerBowling.Speed, m_MinAttribute, m_MaxAttribute, m_minimumSpeed, m_maximumSpeed);
            float finalSpeed = CUtilities.NormaliseInRange(value, 0f, 1f, m_minimumSpeed, m_maximumSpeed);


            CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed = finalSpeed;
        }
        else
        {
            // Fast range example: a speed stat of 140 gives a minimum of 112 and a maximum of 140.
            m_minimumSpeed = Bowler.IGPlayer.PlayerBowling.Speed - (Bowler.IGPlayer.PlayerBowling.Speed * 0.2f);
            m_maximumSpeed = Bowler.IGPlayer.PlayerBowling.Speed;

            DebugUtils.Log("m_MinAttribute = " + m_MinAttribute + " m_MaxAttribute = " + m_MaxAttribute + " m_minimumSpeed = " + m_minimumSpeed + " m_maximumSpeed" + m_maximumSpeed, 8, DebugCategory.ALL);

            float percentBasedOnStats = CUtilities.NormaliseInRange(Bowler.IGPlayer.PlayerBowling.Speed, m_MinAttribute, m_MaxAttribute, m_minimumSpeed, m_maximumSpeed);
            float finalSpeed = CUtilities.NormaliseInRange(value, 0f, 1f, m_minimumSpeed, percentBasedOnStats);
            // Speeds under 60 are replaced by the range minimum.
            if (finalSpeed <60f)
            {
				finalSpeed = m_minimumSpeed;
				DebugUtils.Log("->since it is < 60 so setting to finalSpeed = " + finalSpeed, 8, DebugCategory.ALL);
            }



            CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed = finalSpeed;

        }
		}
    }

	/// <summary>
	/// Fills BowlingData for the next AI delivery using one of three sources: the override grid,
	/// the placed bounce object, or the AI grid choice. The pitch marker is placed and shown, and
	/// the HUD gets speed, angle and grid cell. row and col stay 0 unless the AI grid path runs.
	/// </summary>
	internal void SetupAIBowlingData()
    {
		int row = 0;
		int col = 0;

        if (m_bOverriddingBallData)
        {
            SetOverriddingBowlingData();

            CMarkerAdjustment aPitchMarker = CGameFSM.Instance.GetMarkerObject(); ;
            if (aPitchMarker != null)
            {
                CBowlingData aBowlerballdata = CGameModuleHandler.Instance.BowlingData;
                aPitchMarker.SetMarkerPosition(aBowlerballdata.BouncePosition, Vector3.zero);
                aPitchMarker.SetMarKerMeshRendererActive(true);
                CGameModuleHandler.Instance.SetEnableSecondMarker(true);
            }
        }
        else
        {
			
			CBowlingData bowlingData = CGameModuleHandler.Instance.BowlingData;
			CPlayerModel.EPlayerHandness playerStrickerBattingHand = (CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.IGPlayer.PlayerModelDetail.BattingHand == CPlayerModel.EPlayerHandness.Left) ? CPlayerModel.EPlayerHandness.Left : CPlayerModel.EPlayerHandness.Right;
			


			BowlingAI.CalculateBowlerSideAI();

            
			bowlingData.startPosition = CGameSettings.m_vecOverWicketStart;
			if(CGameSettings.m_UseBowlerAnimationData)
			{
				bowlingData.startPosition = CurrentBowlingAnimData.m_ReleasePostionOverWicket;
			}
        
			Vector3 MarkerPosition = Vector3.zero;
			if (m_UseBallBounceObject && m_BallBounceObject != null)
			{
				// Bounce-object deliveries always use speed 80 and m_maxDeviation as spin. This
				// also resets the fallback speed field.
				m_currentSpeed = 80f;

				bowlingData.BouncePosition = m_BallBounceObject.transform.position;
				bowlingData.BowlingAttributes.Speed = m_currentSpeed;
				bowlingData.SpinAngle = m_maxDeviation;			
				MarkerPosition = bowlingData.BouncePosition;
			}
			else
			{
                CBowlerGridData bowlerGridData;
				BowlingAI.SetBowlingLength(CGameFSM.Instance.MatchScoreManager.m_UserMatchData, CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData, out bowlerGridData);
				DebugUtils.Log(" row = " + bowlerGridData.m_row + " Colc = " + bowlerGridData.m_col, 8, DebugCategory.ALL);
				Rect aRect = GetRegionRect(bowlerGridData.m_row, bowlerGridData.m_col);
				row = bowlerGridData.m_row;
				col = bowlerGridData.m_col;
				// The bounce lands at a random point inside the region, while the marker goes to
				// the region centre. Rect y is used as world z.
				bowlingData.BouncePosition = new Vector3(UnityEngine.Random.Range(aRect.xMin, aRect.xMax), 0f, UnityEngine.Random.Range(aRect.yMin, aRect.yMax));

				bowlingData.BowlingAttributes.Speed = BowlingAI.GetSpeedToBowl(CGameFSM.Instance.MatchScoreManager.m_UserMatchData, bowlerGridData, m_MaxDeviationOfSpeedForAI);
				bowlingData.SpinAngle = BowlingAI.GetDeflectionAngle(bowlerGridData);
				DebugUtils.Log("Spin Angle = " + bowlingData.SpinAngle, 8, DebugCategory.ALL);
				MarkerPosition = new Vector3(aRect.center.x, 0f, aRect.center.y);
			}
			CMarkerAdjustment aPitchMarker = CGameFSM.Instance.GetMarkerObject();;
			if(aPitchMarker != null)
			{
                aPitchMarker.SetMarkerPosition(MarkerPosition, Vector3.zero);
				aPitchMarker.SetMarKerMeshRendererActive(true);
				CGameModuleHandler.Instance.SetEnableSecondMarker(true);
			}

			// A forced ball overrides the AI values and returns early, so the HUD and the stored
			// row and column are not updated for it.
			if(CGameSettings.m_SetCheatForBowlingToBowlSpecificPosition)
			{
				SetBowlingDataExplicitly();
				return;
			}
        }

        CInGameScoreHudPage scoreHudPage = CGameFSM.Instance.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (scoreHudPage != null)
        {
			scoreHudPage.SetSpeedAndAngle(CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed, CGameModuleHandler.Instance.BowlingData.SpinAngle);
			scoreHudPage.SetBowlingAIData(row.ToString() + ", " + col.ToString(), Bowler.IGPlayer.PlayerBowlerType.ToString(), CGameModuleHandler.Instance.FieldingModuleHandler.m_ifieldsetID);

        }
		CMatchScoreManager.GetMatchScoreManagerInstance().dmo_row = row;
		CMatchScoreManager.GetMatchScoreManagerInstance().dmo_col = col;
	}

	#region********************     NEW Implemetation For Cheat Binding   By Support  ***************
	/// <summary>
	/// Stores a forced bounce, speed and spin in CGameSettings. SetupAIBowlingData applies them on
	/// its non-override path until DisableFTUEForcedBall clears the flag.
	/// </summary>
	public void SetFTUEForcedBall(Vector3 a_BouncePos, float a_speed = 60.0f, float a_spingAngle = 1.0f)
	{
		CGameSettings.m_SetCheatForBowlingToBowlSpecificPosition = true;
		CGameSettings.m_CheatBouncePosition = a_BouncePos;
		CGameSettings.m_CheatBallSpeed = a_speed;
		CGameSettings.m_CheatBallSpin = a_spingAngle;
	}
	public void DisableFTUEForcedBall()
	{
		CGameSettings.m_SetCheatForBowlingToBowlSpecificPosition = false;
	}


	/// <summary>
	/// Copies the forced values into BowlingData and moves the marker. Marker visibility is left as
	/// it was.
	/// </summary>
	public void SetBowlingDataExplicitly()
	{
		if(CGameSettings.m_SetCheatForBowlingToBowlSpecificPosition)
		{
			CBowlingData data = CGameModuleHandler.Instance.BowlingData;
			data.BouncePosition = CGameSettings.m_CheatBouncePosition;
			data.BowlingAttributes.Speed = CGameSettings.m_CheatBallSpeed;
			data.SpinAngle = CGameSettings.m_CheatBallSpin;
			
			CMarkerAdjustment aPitchMarker = CGameFSM.Instance.GetMarkerObject();
			if(aPitchMarker != null)
			{
				aPitchMarker.SetMarkerPosition(data.BouncePosition, Vector3.zero);
			}
		}
	}
	#endregion ********************     NEW Implemetation For Cheat Binding   By Support  ***************
	#region********************     NEW Implemetation For Randomise Dynamic Batting Team Data Handling By Support  ***************
	/// <summary>
	/// Sorts players by the sum of ability, accuracy and speed, highest first. OrderByDescending is
	/// stable, so ties keep their previous order.
	/// </summary>
	public void SortTeamByBowlingData(CMatchDataVO aMatchData)
	{
		aMatchData.m_TeamData = aMatchData.m_TeamData.OrderByDescending(aPlayer => (aPlayer.m_ModelPlayer.PlayerBowling.Ability + aPlayer.m_ModelPlayer.PlayerBowling.Accuracy + aPlayer.m_ModelPlayer.PlayerBowling.Speed)).ToList();
    }
    #endregion ********************     NEW Implemetation For Randomise Dynamic Batting Team Data Handling By Support  ***************


    /// <summary>
    /// Picks a random available grid cell for a tier and bowler type. It returns false with aGrid
    /// null if the tier, the category or any available cell is missing. On success it records the
    /// type, hand and tier in the match score manager.
    /// </summary>
    internal bool GetPitchingGrid(CIGModelPlayer.EPlayerTier ePlayerTier, CIGModelPlayer.EBowlerType eBowlerType, CPlayerModel.EPlayerHandness eBatsmanHand, int aRandom, out CBowlerGridData aGrid)
	{
		aGrid = null;

        CBowlingAIData bowlingAIData = m_BowlingAIData.FirstOrDefault(aiData => aiData.m_tier == ePlayerTier);
		if (bowlingAIData == null)
        {
			DebugUtils.Log("Something is very wrong guys n gals");
			return false;
		}
		// The bowler type is rewritten to the batsman's hand. For example, a right-handed
		// leg-spinner against a left-handed batsman uses the LegSpin_LH table, and generic types
		// such as Fast get a hand too. Other hand values leave the type unchanged.
		switch(eBatsmanHand)
        {
			case CPlayerModel.EPlayerHandness.Left:
				switch (eBowlerType)
				{
					case CIGModelPlayer.EBowlerType.LegSpin_RH:
					case CIGModelPlayer.EBowlerType.LegSpin_LH:
					case CIGModelPlayer.EBowlerType.LegSpin:
						eBowlerType = CIGModelPlayer.EBowlerType.LegSpin_LH;
						break;
					case CIGModelPlayer.EBowlerType.OffSpin_RH:
					case CIGModelPlayer.EBowlerType.OffSpin_LH:
					case CIGModelPlayer.EBowlerType.OffSpin:
						eBowlerType = CIGModelPlayer.EBowlerType.OffSpin_LH;
						break;
					case CIGModelPlayer.EBowlerType.Fast_RH:
					case CIGModelPlayer.EBowlerType.Fast_LH:
					case CIGModelPlayer.EBowlerType.Fast:
						eBowlerType = CIGModelPlayer.EBowlerType.Fast_LH;
						break;
					case CIGModelPlayer.EBowlerType.Medium_RH:
					case CIGModelPlayer.EBowlerType.Medium_LH:
					case CIGModelPlayer.EBowlerType.Medium:
						eBowlerType = CIGModelPlayer.EBowlerType.Medium_LH;
						break;
				}
				break;
			case CPlayerModel.EPlayerHandness.Right:
				switch (eBowlerType)
				{
					case CIGModelPlayer.EBowlerType.LegSpin_RH:
					case CIGModelPlayer.EBowlerType.LegSpin_LH:
					case CIGModelPlayer.EBowlerType.LegSpin:
						eBowlerType = CIGModelPlayer.EBowlerType.LegSpin_RH;
						break;
					case CIGModelPlayer.EBowlerType.OffSpin_RH:
					case CIGModelPlayer.EBowlerType.OffSpin_LH:
					case CIGModelPlayer.EBowlerType.OffSpin:
						eBowlerType = CIGModelPlayer.EBowlerType.OffSpin_RH;
						break;
					case CIGModelPlayer.EBowlerType.Fast_RH:
					case CIGModelPlayer.EBowlerType.Fast_LH:
					case CIGModelPlayer.EBowlerType.Fast:
						eBowlerType = CIGModelPlayer.EBowlerType.Fast_RH;
						break;
					case CIGModelPlayer.EBowlerType.Medium_RH:
					case CIGModelPlayer.EBowlerType.Medium_LH:
					case CIGModelPlayer.EBowlerType.Medium:
						eBowlerType = CIGModelPlayer.EBowlerType.Medium_RH;
						break;
				}
				break;
        }
        DebugUtils.Log("Bowler Type By Batsman = " + eBowlerType, 8, DebugCategory.ALL);
        DebugUtils.Log("Categories count = " + bowlingAIData.m_listOfBowlerCategories.Count, 8, DebugCategory.ALL);
        CBowlerCategory category = bowlingAIData.m_listOfBowlerCategories.FirstOrDefault(aCat => aCat.m_type == eBowlerType);

		if (category == null)
        {
			DebugUtils.Log("Something is very wrong guys n gals", 8, DebugCategory.ALL);
			return false;
		}
        DebugUtils.Log("GridRow data count = " + category.m_listOfGridRowData.Count, 5, DebugCategory.ALL);

        // aRandom is used directly as a row index, so it must be within the category's row count.
        List<CBowlerGridData> aGridList = category.m_listOfGridRowData[aRandom].m_listOfGridData.FindAll(aTestGrid => aTestGrid.m_isRegionAvailable);

		if (aGridList.Count == 0)
        {
			return false;
        }
		DebugUtils.Log("aGridCount = " + aGridList.Count, 8, DebugCategory.ALL);
		// The integer Range excludes its maximum, so the index is always a valid list position.
		int data = UnityEngine.Random.Range(0, aGridList.Count);
		aGrid = aGridList[data];
		CMatchScoreManager.GetMatchScoreManagerInstance().dmo_bowlerType = eBowlerType.ToString();
		CMatchScoreManager.GetMatchScoreManagerInstance().dmo_bowlerHand = Bowler.IGPlayer.m_PlayerModelDetail.BowlingHand.ToString();
		CMatchScoreManager.GetMatchScoreManagerInstance().dmo_bowlerTier = ePlayerTier.ToString();
		return true;
    }

    /// <summary>
    /// The old bowler is recorded before the AI picks and swaps in the new one, and the new bowler
    /// is recorded after the swap; reordering these calls would record the wrong bowler.
    /// </summary>
    internal void SetNewAIBowler()
    {
		COverCompleteIndicatorState overCompState = CGameModuleHandler.Instance.InGameModuleHandler.m_InGameFSM.GetStateByTransitionEvent<COverCompleteIndicatorState>(CInGameState.StateEvents.OverCompleteIndicator);
		overCompState.SetOldBowlerData(Bowler);
		BowlingAI.GetAIBowlerSelection(CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData);;
		ChangeToNewBowler();
		overCompState.SetNewBowlerData(Bowler);

	}

    /// <summary>
    /// Swaps in the bowler named by the bowling team's m_CurrentBowlerId, copies its attributes,
    /// sets the global bowler type and spinner flag, looks up its animation data, resets the keeper
    /// and, when the player is batting, lets the AI revise the field.
    /// </summary>
    internal void ChangeToNewBowler()
    {
		CGameSettings.m_UseBowlerAnimationData = true;
	
		// The bowling side is the opponent when the player is batting, and the user otherwise.
		CMatchDataVO aMatchData = (CGameSettings.IsPlayerBatting == true) ? CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData : CGameFSM.Instance.MatchScoreManager.m_UserMatchData;
		// to test the wicket keeper Changed use below function
		CGameModuleHandler.Instance.TestForNewBowlerAsWicketKeeper(aMatchData.m_CurrentBowlerId, aMatchData);

		SetNewBowlerInstance(CGameModuleHandler.Instance.SwapToNewBowler(aMatchData.m_CurrentBowlerId, m_bowlerInstance));
		SetAttributeOfBowler(Bowler.IGPlayer.PlayerBowling);

		CGameSettings.CurrentBowlerType = Bowler.IGPlayer.m_PlayerBowlerType;
		CGameSettings.IsBowlerSpinner = IsBowlerSpinner();

		CurrentBowlingAnimData = null;
		if(CGameSettings.m_UseBowlerAnimationData)
        {

			if(CurrentBowlingAnimData == null || CurrentBowlingAnimData == null)
			{
				CurrentBowlingAnimData = GetBowlingAnimationData(ConvertToBowlingAnimationEnum(Bowler.IGPlayer.PlayerBowlerType));
				if(CurrentBowlingAnimData == null || CurrentBowlingAnimData == null)
				{
					DebugUtils.Log( "Data for bowler type : " + Bowler.IGPlayer.PlayerBowlerType + " does not exist currently ");
					CGameSettings.m_UseBowlerAnimationData = false;

				}
			}
		}
		

		 

		CGameModuleHandler.Instance.TetForWicketKeeperReset(aMatchData);

		if(CGameSettings.IsPlayerBatting)
		{
			TestFieldingChangeForAI(true);
		}

		if (CWicketKeeperModuleHandler.Instance.WicketKeeper != null)
		{
			CWicketKeeperModuleHandler.Instance.WicketKeeper.SetDefaultPosition();
		}

	}

	/// <summary>
	/// Only handed fast and medium types return false. Unhanded Fast and Medium, and every other
	/// value, return true.
	/// </summary>
	private bool IsBowlerSpinner()
    {

		switch (CBowlingModuleHandler.Instance.Bowler.IGPlayer.PlayerBowlerType)
		{
			case CIGModelPlayer.EBowlerType.Fast_RH:
			case CIGModelPlayer.EBowlerType.Fast_LH:
			case CIGModelPlayer.EBowlerType.Medium_RH:
			case CIGModelPlayer.EBowlerType.Medium_LH:
				return false;
		}
		return true;
	}

	internal void TestFieldingChangeForAI(bool aForeFullChange=false)
	{
		// for changing the fielding set if nedded
		BowlingAI.SetAIFieldingSetting(CGameFSM.Instance.MatchScoreManager.m_UserMatchData, CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData, m_RunRateToTest, aForeFullChange);
	}

	/// <summary>
	/// Maps the absolute ability stat into [m_MinSpin, m_MaxSpin] and gives a range of plus or
	/// minus that value. Leg spin keeps only the negative side, off spin only the positive side,
	/// and pace keeps both.
	/// </summary>
	public void GetOutputAngleToUse(out float aMinAngle, out float aMaxAngle)
    {
		float ability = CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Ability;
		ability = Mathf.Abs(ability);
		ability = CUtilities.NormaliseInRange(ability, m_MinAttribute, m_MaxAttribute, m_MinSpin, m_MaxSpin);
		aMinAngle = -1f * ability;
		aMaxAngle = ability;
		DebugUtils.Log("Angle of deviation --> " + ability, 0, DebugCategory.ALL);
        switch (Bowler.IGPlayer.PlayerBowlerType)
        {
            case CIGModelPlayer.EBowlerType.Fast_RH:
            case CIGModelPlayer.EBowlerType.Fast_LH:
            case CIGModelPlayer.EBowlerType.Medium_RH:
            case CIGModelPlayer.EBowlerType.Medium_LH:
            case CIGModelPlayer.EBowlerType.Fast:
            case CIGModelPlayer.EBowlerType.Medium:
                break;
            case CIGModelPlayer.EBowlerType.LegSpin_RH:
            case CIGModelPlayer.EBowlerType.LegSpin_LH:
            case CIGModelPlayer.EBowlerType.LegSpin:
                aMaxAngle = 0;
                break;
            case CIGModelPlayer.EBowlerType.OffSpin_RH:
            case CIGModelPlayer.EBowlerType.OffSpin_LH:
            case CIGModelPlayer.EBowlerType.OffSpin:
                aMinAngle = 0;
                break;
        }
    }
	/// <summary>
	/// The output range is given high-to-low, so a higher accuracy stat yields a smaller pitch
	/// deviation.
	/// </summary>
	public float GetOutputAccuracyToUse()
    {
		float accuracy = CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Accuracy;
		accuracy = CUtilities.NormaliseInRange(accuracy, m_MinAttribute, m_MaxAttribute, m_MaxPitchDeviation, m_MinPitchDeviation);
		return accuracy;
	}

	/// <summary>
	/// Matches balls per game divided by 6, which is the number of overs, and returns the
	/// per-bowler quota: 10 overs in a 50-over game, 4 in 20, 3 in 15, 2 in 10, and 6 balls
	/// otherwise. For example, 120 balls gives 20 overs, so a bowler is done after 4 *
	/// m_ballsPerOver balls.
	/// </summary>
	public bool TestMaxOver(CTeamDataVO aData)
	{
		switch (CGameSettings.MaxBallToLoopAGame / 6)
		{
			case 50:
				return aData.m_BallsBowled >= 10 * CGameSettings.m_ballsPerOver;
			case 20:
				return aData.m_BallsBowled >= 4 * CGameSettings.m_ballsPerOver;
			case 15:
				return aData.m_BallsBowled >= 3 * CGameSettings.m_ballsPerOver;
			case 10:
				return aData.m_BallsBowled >= 2 * CGameSettings.m_ballsPerOver;
			default:
				return aData.m_BallsBowled >= 6;
		}
	}

    /// <summary>
    /// Calls a no-ball only when the ball is above the fixed height and the chosen pitching region
    /// is Full_Toss. That case sets the umpire state, the ball type and BowlingData.isNoBall; any
    /// other region only logs.
    /// </summary>
    public void CheckNoBallWaistLineFullToss(Vector3 a_PositionOfball)
    {
        // Check Waist Line Full Toss
        Vector3 stumpPosition = new Vector3(0.0f, 0.976043f, 0f);

        if (a_PositionOfball.y > stumpPosition.y)
        {

            DebugUtils.Log("Ball beyound the waist height = " + a_PositionOfball.y, 8, DebugCategory.ALL);
            if (CGameSettings.CurrentBallPitchingRegion == CGameSettings.eBallPitchingRegion.Full_Toss)
            {
                 

                DebugUtils.Log("Full Toss Region selected.", 8, DebugCategory.ALL);
				DebugUtils.Log("Yes No Ball Delivered.", 8, DebugCategory.ALL);
                CObjectBehaviourSingleton<CUmpireModuleHandler>.Instance.ChangeState(CUmpireState.StateEvents.NoBall, null);
                CGameSettings.m_EBallType = CGameSettings.EBallType.NO_BALL;
                CGameModuleHandler.Instance.BowlingData.isNoBall = true;
            }
            else
            {

				DebugUtils.Log("Region selected = " + CGameSettings.CurrentBallPitchingRegion, 8, DebugCategory.ALL);
        
                DebugUtils.Log("No it is not No Ball.", 8, DebugCategory.ALL);
            }
        }
        else
        {
            DebugUtils.Log("Ball within the waist height", 8, DebugCategory.ALL);
        }
    }
}
