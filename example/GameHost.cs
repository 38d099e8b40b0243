using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It holds the build's scene list as code (for each scene index
/// the game loads, the root objects with the game's own components that the code expects there),
/// runs the frame loop and plays the user's part of NGUI's input.
/// </summary>
public partial class GameHost
{
	public const int LicenceGateScene = 0;
	public const int BaseScene = (int)CGameSettings.EGameScenes.BaseScene;

	/// <summary>Game states the base scene leaves out: CCradDeckManagementState holds the same state event.</summary>
	static readonly Type[] s_StatesLeftOut = { typeof(CCardDeckManagementState) };

	public GameHost(string a_DataFolder)
	{
		EngineHost.Reset();
		Directory.CreateDirectory(a_DataFolder);
		EngineHost.PersistentDataPath = Path.Combine(a_DataFolder, "persistent");
		App42Backend.DataFolder = Path.Combine(a_DataFolder, "backend");
		EngineHost.RegisterScene(LicenceGateScene, "DRMUserRegistration", BuildLicenceGate);
		EngineHost.RegisterScene(BaseScene, CGameSettings.EGameScenes.BaseScene.ToString(), BuildBaseScene);
		EngineHost.RegisterScene((int)CGameSettings.EGameScenes.EmptyScene, CGameSettings.EGameScenes.EmptyScene.ToString(), null);
		EngineHost.RegisterScene((int)CGameSettings.EGameScenes.LoadingScene, CGameSettings.EGameScenes.LoadingScene.ToString(), BuildLoadingScene);
		EngineHost.RegisterScene((int)CGameSettings.EGameScenes.MenuSceneUI, CGameSettings.EGameScenes.MenuSceneUI.ToString(), () => BuildUIScene(CGameSettings.EGameScenes.MenuSceneUI));
		EngineHost.RegisterScene((int)CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.GameSceneUI.ToString(), () => BuildUIScene(CGameSettings.EGameScenes.GameSceneUI));
		RegisterMatchScenes();
	}

	#region Scenes
	static GameObject Node(string a_Name, Transform a_Parent, params Type[] a_Components)
	{
		GameObject go = new GameObject(a_Name);
		if (a_Parent != null)
		{
			go.SetActive(false);
			go.transform.SetParent(a_Parent, false);
			go.SetActive(true);
		}
		foreach (Type t in a_Components)
		{
			go.AddComponent(t);
		}
		return go;
	}

	static GameObject Button(string a_Name, Transform a_Parent, GameObject a_Target, string a_Function)
	{
		GameObject go = Node(a_Name, a_Parent, typeof(BoxCollider), typeof(UIButton), typeof(UIButtonMessage));
		UIButtonMessage message = go.GetComponent<UIButtonMessage>();
		message.target = a_Target;
		message.functionName = a_Function;
		return go;
	}

	/// <summary>A scene root is built inactive and switched on once its fields are set, so Awake sees them as Unity's loader would.</summary>
	static GameObject Root(string a_Name, string a_Tag)
	{
		GameObject go = new GameObject(a_Name);
		go.SetActive(false);
		if (a_Tag != null)
		{
			go.tag = a_Tag;
		}
		return go;
	}

	static void AddDebugSettings(Transform a_Parent)
	{
		CDebugSettings settings = Node("CDebugSettings", a_Parent, typeof(CDebugSettings)).GetComponent<CDebugSettings>();
		settings.m_strBackendHostURL = App42Backend.LoopbackURL;
	}

	/// <summary>Scene 0: the DRM key registration. It loads level 1 only once a key has been activated.</summary>
	static void BuildLicenceGate()
	{
		GameObject root = Root("DRM_USER_REGISTRATION", null);
		root.AddComponent<UIRoot>();
		AddDebugSettings(root.transform);
		CDRMUserRegMain main = root.AddComponent<CDRMUserRegMain>();
		DRM_UIDManager manager = root.AddComponent<DRM_UIDManager>();
		main.m_DRM_USER_REGISTRATION_16_9 = Node("DRM_USER_REGISTRATION_16_9", root.transform);
		main.m_DRM_USER_REGISTRATION_4_3 = Node("DRM_USER_REGISTRATION_4_3", root.transform);
		Transform form = main.m_DRM_USER_REGISTRATION_16_9.transform;
		Node("Title", form, typeof(UILabel)).GetComponent<UILabel>().text = "Enter your key";
		manager.UserKeyContainer = Node("UserKeyContainer", form, typeof(UIInput)).GetComponent<UIInput>();
		manager.UserKeyContainer.label = Node("Label", manager.UserKeyContainer.transform, typeof(UILabel)).GetComponent<UILabel>();
		Button("RegisterButton", form, root, "OnRegisterPressed");
		manager.PopUpPage = Node("PopUpPage", root.transform);
		Transform popup = manager.PopUpPage.transform;
		manager.m_PopUpHeading = Node("Heading", popup, typeof(UILabel)).GetComponent<UILabel>();
		manager.m_Info = Node("Info", popup);
		manager.m_signsBg = Node("SignsBg", popup);
		manager.m_PopUpErrorInfoMessage = Node("Message", manager.m_Info.transform, typeof(UILabel)).GetComponent<UILabel>();
		manager.m_OkButton = Button("OkButton", popup, root, "OnOkClicked");
		manager.m_CancleButton = Button("CancelButton", popup, root, "OnCancelClicked");
		manager.m_RetryButton = Button("RetryButton", popup, root, "OnRetryClicked");
		manager.m_RetryLoading = Node("RetryLoading", popup);
		manager.m_CancleButton.SetActive(false);
		manager.m_RetryButton.SetActive(false);
		manager.m_RetryLoading.SetActive(false);
		root.SetActive(true);
	}

	/// <summary>
	/// Level 1. Loaded on its own (from the licence gate, or by a test that starts behind it) it begins with
	/// the splash page, which switches to the base scene through CSceneLoadingHandler; loaded by that switch
	/// (after the menu UI scene) it holds the game FSM's controller, the managers and every game state.
	/// </summary>
	static void BuildBaseScene()
	{
		if (!UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex((int)CGameSettings.EGameScenes.MenuSceneUI).isLoaded)
		{
			GameObject splash = Root("SplashScene", CGameSettings.EGameScenes.SplashScene.ToString());
			splash.AddComponent<UIRoot>();
			AddDebugSettings(splash.transform);
			CSplashPage page = splash.AddComponent<CSplashPage>();
			page.m_BG = Node("BG", splash.transform, typeof(UISprite)).GetComponent<UISprite>();
			splash.SetActive(true);
			return;
		}
		GameObject root = Root("BaseScene", CGameSettings.EGameScenes.BaseScene.ToString());
		AddDebugSettings(root.transform);
		Node("CGameSoundManager", root.transform, typeof(CGameSoundManager));
		Node("CGameManager", root.transform, typeof(CGameManager));
		Type[] types = typeof(CGameFSM).Assembly.GetTypes();
		foreach (Type t in types.Where(x => x.IsSubclassOf(typeof(LORROTEC.CIGGameManager)) && !x.IsAbstract && x != typeof(CGameManager) && x != typeof(CGameSoundManager)))
		{
			Node(t.Name, root.transform, t);
		}
		Node("AdmofiAndroidManager", root.transform, typeof(AdmofiUnityPlugin), typeof(AdmofiAndroidManager), typeof(CAdsManager));
		Node("UnityIAPManager", root.transform, typeof(UnityIAPManager));
		Node("CLevelingModule", root.transform, typeof(CLevelingModule));
		Node("GUIConsole", root.transform, types.Where(x => x.Namespace == "GUIConsole" && x.IsSubclassOf(typeof(MonoBehaviour))).Append(typeof(HelpCommand)).ToArray()).tag = "console";
		GameObject states = Node("GameStates", root.transform);
		foreach (Type t in types.Where(x => x.IsSubclassOf(typeof(CGameState)) && !x.IsAbstract && !s_StatesLeftOut.Contains(x)))
		{
			states.AddComponent(t);
		}
		Node("CGameFSMController", root.transform, typeof(CGameFSMController));
		root.SetActive(true);
	}

	/// <summary>Scene 3: the loading bar CSceneLoadingHandler finds by name.</summary>
	static void BuildLoadingScene()
	{
		GameObject root = Root("LoadingScene", CGameSettings.EGameScenes.LoadingScene.ToString());
		root.AddComponent<UIRoot>();
		GameObject loading = Node("SCENE_LOADING", root.transform);
		Node("ProgressBar", loading.transform, typeof(UIProgressBar));
		Node("Percentage", Node("TextPanel", loading.transform).transform, typeof(UILabel));
		root.SetActive(true);
	}

	/// <summary>Scenes 4 and 5: the NGUI root the pages are parented to (handed to the FSM by CUIRoot) and the UI manager.</summary>
	static void BuildUIScene(CGameSettings.EGameScenes a_Scene)
	{
		GameObject root = Root(a_Scene.ToString(), a_Scene.ToString());
		root.AddComponent<UIRoot>();
		root.AddComponent<CUIRoot>();
		Node("UICamera", root.transform, typeof(Camera), typeof(UICamera));
		Node("CUIManager", root.transform, typeof(CUIManager));
		// The toss page lies in the menu UI scene: the Batting Star and multiplayer starts set CTossPage.instance without showing it.
		// So does the opponent page of the quick match: choosing the favourite team unlocks its country there before it is shown.
		if (a_Scene == CGameSettings.EGameScenes.MenuSceneUI)
		{
			UnityEngine.Object.Instantiate(Resources.Load<GameObject>(CGameSettings.UIAssetPath + CUIPage.EUIPageId.TossSelectionPage), root.transform).name = CUIPage.EUIPageId.TossSelectionPage.ToString();
			UnityEngine.Object.Instantiate(Resources.Load<GameObject>(CGameSettings.UIAssetPath + CUIPage.EUIPageId.OPPONENT_SELECTION_AND_LOCATION_PAGE), root.transform).name = CUIPage.EUIPageId.OPPONENT_SELECTION_AND_LOCATION_PAGE.ToString();
		}
		root.SetActive(true);
	}
	#endregion

	#region Frames and input
	/// <summary>Loads a scene of the build list and runs until the game waits for the user.</summary>
	public string Start(int a_Scene)
	{
		EngineHost.LoadScene(a_Scene);
		return RunUntilIdle();
	}

	/// <summary>Runs frames until the screen has stayed the same for ten seconds of game time (at most a minute).</summary>
	public string RunUntilIdle(int a_MaxFrames = 1800)
	{
		string screen = Screen();
		int still = 0;
		for (int i = 0; i < a_MaxFrames && still < 300 && !EngineHost.QuitRequested; i += 10)
		{
			EngineHost.RunFrames(10);
			string now = Screen();
			still = now == screen ? still + 10 : 0;
			screen = now;
		}
		return screen;
	}

	public static GameObject Find(string a_Name)
	{
		return EngineHost.AllGameObjects().FirstOrDefault(x => x.name == a_Name && x.activeInHierarchy && IsShown(x));
	}

	/// <summary>An NGUI tap: press, and a frame later release, then click, as NGUI sends them. It runs until idle, or a_Frames frames when given (a run called while the ball is in play).</summary>
	public string Click(string a_Name, int a_Frames = -1)
	{
		GameObject go = Find(a_Name);
		if (go == null)
		{
			return "no object '" + a_Name + "' on screen\n";
		}
		return Click(go, a_Frames);
	}

	public string Click(GameObject a_Object, int a_Frames = -1)
	{
		UICamera.hoveredObject = a_Object;
		UICamera.Notify(a_Object, "OnPress", true);
		EngineHost.Step();
		UICamera.Notify(a_Object, "OnPress", false);
		UICamera.Notify(a_Object, "OnClick", null);
		return a_Frames < 0 ? RunUntilIdle() : Frames(a_Frames);
	}

	/// <summary>
	/// An NGUI drag: press on the object at (a_X0, a_Y0), move the pointer to (a_X1, a_Y1) over the frames, each step's move
	/// sent as OnDrag, release. Points are in the object's own space at the press. It returns at the release, so the next
	/// command comes while what the drag started plays on (a run-up, a ball in flight).
	/// </summary>
	public string Drag(string a_Name, float a_X0, float a_Y0, float a_X1, float a_Y1, int a_Frames)
	{
		GameObject go = Find(a_Name);
		if (go == null)
		{
			return "no object '" + a_Name + "' on screen\n";
		}
		UICamera.hoveredObject = go;
		Vector3 from = go.transform.TransformPoint(new Vector3(a_X0, a_Y0, 0f));
		Vector3 to = go.transform.TransformPoint(new Vector3(a_X1, a_Y1, 0f));
		Vector3 point = from;
		for (int i = 0; i <= a_Frames; i++)
		{
			Vector3 last = point;
			point = Vector3.Lerp(from, to, (float)i / Math.Max(1, a_Frames));
			UICamera.lastHit = new RaycastHit { collider = go.GetComponent<Collider>(), point = point };
			EngineHost.SetPointer(point, true);
			UICamera.Notify(go, i == 0 ? "OnPress" : "OnDrag", i == 0 ? (object)true : (Vector2)(point - last));
			EngineHost.Step();
		}
		EngineHost.SetPointer(point, false);
		UICamera.Notify(go, "OnPress", false);
		return Screen();
	}

	public string TypeText(string a_Name, string a_Text)
	{
		GameObject go = Find(a_Name);
		UIInput input = go != null ? go.GetComponent<UIInput>() : null;
		if (input == null)
		{
			return "no input '" + a_Name + "' on screen\n";
		}
		input.value = a_Text;
		return RunUntilIdle();
	}

	public string Frames(int a_Count)
	{
		EngineHost.RunFrames(a_Count);
		return Screen();
	}

	/// <summary>An object is shown unless it lies under a page the UI manager does not hold as active.</summary>
	static bool IsShown(GameObject a_Object)
	{
		CUIPage page = a_Object.GetComponentInParent<CUIPage>();
		return page == null || CUIManager.Instance == null || CUIManager.Instance.ActiveUIPageDictionary.ContainsValue(page);
	}

	/// <summary>What the screen shows: the active pages (or scene roots), their visible labels and buttons.</summary>
	public static string Screen()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject root in EngineHost.AllGameObjects().Where(x => x.transform.parent == null && x.activeInHierarchy))
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
			{
				GameObject go = t.gameObject;
				CUIPage page = go.GetComponent<CUIPage>();
				if (page != null && IsShown(go))
				{
					text.Append("[page ").Append(page.m_PageId).Append("]\n");
				}
				if (!IsShown(go))
				{
					continue;
				}
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && !string.IsNullOrEmpty(label.text))
				{
					text.Append("  ").Append(go.name).Append(": ").Append(label.text.Replace("\n", " ")).Append('\n');
				}
				if (go.GetComponent<UIButtonMessage>() != null || go.GetComponent<UIButton>() != null || go.GetComponent<UIInput>() != null || go.GetComponent<UIJoyStick>() != null)
				{
					text.Append("  <").Append(go.name).Append(">\n");
				}
			}
		}
		return text.ToString();
	}
	#endregion
}
