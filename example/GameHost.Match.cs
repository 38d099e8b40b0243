using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The match. The module handlers are reached from the menu already (the toss and the order
/// selection sort the teams through CBowlingModuleHandler and CBatsmanModuleHandler, and the main
/// camera is a field of the camera machine), so they stand in the base scene beside the game FSM:
/// the game controller with CGameModuleHandler, the module handlers, their state machines and every
/// state component (each registers with its machine's static list when it wakes), and the main
/// camera. CGamePlayState loads GameScene_00_PartOfGame (index 10) through AssetBundleManager and
/// the game unloads it by the name GameScene_00: it holds the stadium (CStadiumControl finds the
/// in-game module by itself) and the avatar controller the players look up by tag.
/// </summary>
public partial class GameHost
{
	static void RegisterMatchScenes()
	{
		EngineHost.RegisterScene((int)CGameSettings.EGameScenes.GameScene_00_PartOfGame, CGameSettings.EGameScenes.GameScene_00.ToString(), BuildMatchScene);
		EngineHost.RegisterScene(BaseScene, CGameSettings.EGameScenes.BaseScene.ToString(), () =>
		{
			BuildBaseScene();
			if (GameObject.FindGameObjectWithTag(CGameSettings.EGameScenes.BaseScene.ToString()) != null)
			{
				BuildMatchModules();
			}
		});
	}

	/// <summary>A state machine's node: the machine and one component of every state class that derives from a_StateBase.</summary>
	static T Machine<T>(string a_Name, Transform a_Parent, Type a_StateBase) where T : Component
	{
		GameObject go = Node(a_Name, a_Parent, typeof(T));
		foreach (Type t in typeof(CGameFSM).Assembly.GetTypes().Where(x => x.IsSubclassOf(a_StateBase) && !x.IsAbstract).OrderBy(x => x.Name))
		{
			go.AddComponent(t);
		}
		return go.GetComponent<T>();
	}

	static void BuildMatchScene()
	{
		GameObject stadium = Root("stadium_opti_00", "GameScene");
		stadium.AddComponent<CStadiumControl>();
		GameObject avatars = Root("AvatarController", "AvatarController");
		avatars.AddComponent<CAvatarController>();
		stadium.SetActive(true);
		avatars.SetActive(true);
		// The AI delivery tables (m_BowlingAIData, m_BallPitchingData) are serialized on the bowling handler in
		// the scene; they are filled from the data files by the handler's own loader when the match is loaded.
		if (CBowlingModuleHandler.Instance.m_BallPitchingData == null || CBowlingModuleHandler.Instance.m_BallPitchingData.m_lisOfBallPitchingRegionContainer.Count == 0)
		{
			CBowlingModuleHandler.Instance.LoadBowlingAIData2();
		}
	}

	static void BuildMatchModules()
	{
		GameObject camera = Root("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0f, 3f, -20f);

		GameObject root = Root("GameModules", null);
		root.AddComponent<CGameModuleHandler>();
		Transform t = root.transform;

		CInGameModuleHandler inGame = Node("CInGameModuleHandler", t, typeof(CInGameModuleHandler)).GetComponent<CInGameModuleHandler>();
		inGame.m_InGameFSM = Machine<CInGameFSM>("CInGameFSM", inGame.transform, typeof(CInGameState));

		CFieldingModuleHandler fielding = Node("CFieldingModuleHandler", t, typeof(CFieldingModuleHandler)).GetComponent<CFieldingModuleHandler>();
		fielding.m_FieldingFSM = Machine<CFieldingFSM>("CFieldingFSM", fielding.transform, typeof(CFieldingState));
		fielding.m_FielderHolder = Node("FielderHolder", fielding.transform);
		// m_fieldingAI is a private serialized reference: set as the scene loader would.
		typeof(CFieldingModuleHandler).GetField("m_fieldingAI", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fielding, Node("CFieldingAI", fielding.transform, typeof(CFieldingAI)).GetComponent<CFieldingAI>());

		CBatsmanModuleHandler batting = Node("CBatsmanModuleHandler", t, typeof(CBatsmanModuleHandler)).GetComponent<CBatsmanModuleHandler>();
		batting.m_StrikerFSM = Machine<CStrikerFSM>("CStrikerFSM", batting.transform, typeof(CStrikerState));
		batting.m_NonStrikerFSM = Machine<CNonStrikerFSM>("CNonStrikerFSM", batting.transform, typeof(CNonStrikerState));
		batting.m_BatsmanHolder = Node("BatsmanHolder", batting.transform);
		// The cut, in percent, of an early shot's timing in each quarter of the early window: none.
		batting.TweakValuesForTiming = new float[4];

		CStumpsModuleHandler stumps = Node("CStumpsModuleHandler", t, typeof(CStumpsModuleHandler)).GetComponent<CStumpsModuleHandler>();
		stumps.m_StumpsStrikerFSM = Machine<CStumpsStrikerFSM>("CStumpsStrikerFSM", stumps.transform, typeof(CStumpsStrikerState));
		stumps.m_StumpsNonStrikerFSM = Machine<CStumpsNonStrikerFSM>("CStumpsNonStrikerFSM", stumps.transform, typeof(CStumpsNonStrikerState));
		stumps.m_StumpsHolder = Node("StumpsHolder", stumps.transform);

		CWicketKeeperModuleHandler keeper = Node("CWicketKeeperModuleHandler", t, typeof(CWicketKeeperModuleHandler)).GetComponent<CWicketKeeperModuleHandler>();
		keeper.WicketKeeperFSM = Machine<CWicketKeeperFSM>("CWicketKeeperFSM", keeper.transform, typeof(CWicketKeeperState));
		keeper.m_WicketKeeperrHolder = Node("WicketKeeperHolder", keeper.transform);

		CBowlingModuleHandler bowling = Node("CBowlingModuleHandler", t, typeof(CBowlingModuleHandler)).GetComponent<CBowlingModuleHandler>();
		bowling.m_BowlerFSM = Machine<CBowlingFSM>("CBowlingFSM", bowling.transform, typeof(CBowlingState));
		bowling.m_bowlerHolder = Node("BowlerHolder", bowling.transform);
		// Above this height at the batsman a ball is called wide.
		bowling.m_BallHeightForWideBall = 2.0f;
		bowling.m_BowlingAIRegionData = Node("BowlingAIRegion", bowling.transform, typeof(CBowlingAIRegionData)).GetComponent<CBowlingAIRegionData>();

		CBallModuleHandler ball = Node("CBallModuleHandler", t, typeof(CBallModuleHandler)).GetComponent<CBallModuleHandler>();
		ball.BallFSM = Machine<CBallFSM>("CBallFSM", ball.transform, typeof(CBallState));
		ball.m_ballHolder = Node("BallHolder", ball.transform);
		ball.ColorGiver = Node("ColorGiver", ball.transform, typeof(CColorValueGiver)).GetComponent<CColorValueGiver>();
		// After a bat hit, each bounce keeps this share of the vertical speed and of the ground speed.
		ball.m_BounceFactorThirdProjectile = AnimationCurve.Linear(0f, 0.4f, 1f, 0.6f);
		ball.m_SpeedFactorThirdProjectile = AnimationCurve.Linear(0f, 0.6f, 1f, 0.8f);

		CUmpireModuleHandler umpire = Node("CUmpireModuleHandler", t, typeof(CUmpireModuleHandler)).GetComponent<CUmpireModuleHandler>();
		umpire.m_UmpireFSM = Machine<CUmpireFSM>("CUmpireFSM", umpire.transform, typeof(CUmpireState));

		CCameraModuleHandler cameras = Node("CCameraModuleHandler", t, typeof(CCameraModuleHandler)).GetComponent<CCameraModuleHandler>();
		cameras.m_CameraFSM = Machine<CCameraFSM>("CCameraFSM", cameras.transform, typeof(CCameraState));
		cameras.m_CameraFSM.m_CameraRef = camera.GetComponent<Camera>();
		cameras.m_CameraHolder = Node("CameraHolder", cameras.transform);

		camera.SetActive(true);
		root.SetActive(true);
	}
}
