/*
 * Holds debug and cheat switches set in the inspector, and publishes the most recently awakened
 * component through the static Instance. Most members are plain flags that other code reads. The
 * methods work on world-tour data: one overload unlocks every season and fixture when the
 * unlock-all flag is set. The other unlocks one season and only those of its fixtures that contain
 * a team of a given status, and ISTeamID checks a team ID against the unlock list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CDebugSettings : MonoBehaviour
{
    public GameObject m_Prefab;

    public bool m_StopNetworkDataFetching = false;
    public enum EBowlingInputType
    {
        StraightLine,
        FollowFinger
    }

    /// <summary>
    /// Assigned in Awake, so it stays null until an instance awakens, and it points at the last one
    /// to awaken if there are several.
    /// </summary>
    public static CDebugSettings Instance;
    public Transform m_transform = null;
    public bool IsBallTrajectorySimulationPath = false;
    public bool IsAttributeEditCheatOn = false;
    public bool isBallTrailVisibleWhileBowling = false;
    public bool isBowlingPointsDebuggingOn = false;
    public bool showBowlingTranjectoryEndPoint = false;
    public bool isFieldingAITrailOn = false;
    public bool dontPlayShotWhileUserBowling = false;

	//FTUE
	public bool resetFTUE = false;
	public CFTUEManager.eFTUEStatus FTUEResetPoint;
	public bool skipFTUE = false;

    // Moved from GameSettings
    public bool forceNewUserLogin = false;
    public bool ShowPlayerDataOnScreen = false;
    public bool ShowTimingDataOnScreen = false;

    // Development, Testing / Debug Flags
    public bool DisableAllPlugins = false;
    public bool UseTestServer = false;
    public string m_strBackendHostURL = "http://api.shephertz.com/";

    public CHitRegionTypes.DifficultyLevel CurrentDiffLevel;
    public enum Worldcupstatus
    {
        None,
        QuaterFinal = 6,
        SemiFinal = 7,
        Final =8
    }
   
    public Worldcupstatus UserNoOfMatchecPlayed;
    public bool WorldCupUnlocked = false;
    public bool RunningForPCBuild = false;
    public EBowlingInputType bowlingInputType;
    public bool WorldTourTesting = false;

    public enum m_eForceToss
    {
        Normal,
        BattingOnly,
        BowlingOnly,
    }

    public m_eForceToss m_ForceToss = m_eForceToss.Normal;
    public float m_maxHightFactor = 15.0f;
    public float m_maxFrictionFactor = 30.0f;
    public bool m_bShowWorldCupCutscene = false;
    public bool m_bOneBallOver = false;
    public int m_iNumberOfBall = 1;
    public bool m_bLoadOnlyFromLocal = true;
    public int m_buffValue = 10;
    public bool m_enableBuffInAllModes = false;
    public bool m_SpeedCheatOn= false;
    /// <summary>
    /// HideInInspector keeps this public flag out of the inspector, while Unity still serializes
    /// it.
    /// </summary>
    [HideInInspector]
    public bool m_bTakeTier = false;
    public bool m_bUnlockAllTour = false;
    public bool CheatForEdge = false;
    public CGameSettings.EdgeType CheatWithBatEdge;

    public float m_PerfectRegionPercentageTweaking = 15;

    public bool clearcahce = false;


    //Cheat for unlocking restricted teams
    public List<int> m_TeamToUnlock;
    public int initialGold;
    public int initialSilver;

    public bool m_bGuruShotModificationCheat;

    public bool m_bCheatForWicketkeeperMissTheBall = false;
    public bool m_bParagShotModificationCheat = false;

    public bool UseOnceForFieldingCheat = false;
    public bool IsGUIActive;
    void Awake()
    {
        // Other scripts read these settings through Instance, so setting it in Awake makes it
        // available to code that runs in their Start.
        Instance = this;

        m_transform = transform;
    }

	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Unlocks all tour.
    /// </summary>
    /// <param name="tourdata">Tourdata.</param>
    public void UnlockAllTour(CWorldTourData tourdata)
    {
        // The whole pass is skipped unless the unlock-all cheat is on; null seasons and null
        // fixtures are passed over.
        if (m_bUnlockAllTour && tourdata != null)
        {
            foreach (CSeason season in tourdata.Tour.m_lstOfSeason)
            {
                if (season != null)
                {
                    season.m_bLock = false;
                    foreach (CFixtures fixture in season.m_lstOfFixtures)
                    {
                        if (fixture != null)
                        {
                            fixture.m_bLock = false;
                        }


                    }
                }

            }
        }
    }

    /// <summary>
    /// Unlocks all tour.
    /// </summary>
    /// <param name="tourdata">Tourdata.</param>
    public void UnlockAllTour(CWorldTourData tourdata, int a_iTourID, CWorldTourTeam.ETeamStatus a_unlockFixtur)
    {
        // Unlike the first overload, this ignores m_bUnlockAllTour and acts only on the season
        // whose m_iID equals a_iTourID.
        if (tourdata != null)
        {
            foreach (CSeason season in tourdata.Tour.m_lstOfSeason)
            {
                if (season != null)
                {
                    if (season.m_iID == a_iTourID)
                    {
                        season.m_bLock = false;
                        foreach (CFixtures fixture in season.m_lstOfFixtures)
                        {
                            // A fixture is unlocked when at least one of its teams has the
                            // requested status. For example, teams DomesticGold and International
                            // with a_unlockFixtur International unlock it, while other fixtures
                            // keep their lock state.
                            foreach (CWorldTourTeam team in fixture.m_lstOfTeam)
                            {
                                if (team.m_TeamStatus == a_unlockFixtur)
                                {
                                    if (fixture != null)
                                    {
                                        fixture.m_bLock = false;
                                    }
                                }
                            }

                        }
                    }
                }

            }
        }
    }
    /// <summary>
    /// Checks whether the team id is in the unlock list.
    /// </summary>
    /// <param name="a_iTeamID">Team id.</param>
    public bool ISTeamID(int a_iTeamID)
    {
        bool bIsSel = false;

        // The scan runs to the end even after a match, so duplicate IDs are harmless; an empty
        // list gives false.
        foreach (int id in m_TeamToUnlock)
        {
            if (id == a_iTeamID)
            {
                bIsSel = true;
            }
        }

        return bIsSel;
    }


}
