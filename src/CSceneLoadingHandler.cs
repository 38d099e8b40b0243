/*
 * Runs the game's scene transitions while a loading scene with a progress bar is on screen, and
 * may sign the stored user in with App42 while the splash screen is left. SwitchLevel records the
 * source and target scenes and starts one coroutine per supported pair. Each coroutine adds the
 * loading scene and finds its progress bar. It then destroys the old scene's tagged root, unloads
 * unused assets, loads the new scenes additively, rebuilds UI pages and moves the game state
 * machine on. Each load or unload operation is stored in aOp so that other components can read its
 * progress. DeletionOfLoadingScene ends most paths by removing the loading scene and clearing the
 * switching state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

public class CSceneLoadingHandler : MBSingleton<CSceneLoadingHandler>, App42CallBack {
	#region SUBTITUTION OF ASYNC OPEARTION

	/// <summary>
	/// Source scene of the current switch; it names the tagged root object to destroy and the scene
	/// to unload, and is reset to None when the loading scene is removed.
	/// </summary>
	CGameSettings.EGameScenes 	m_currentScene	= CGameSettings.EGameScenes.None;
	/// <summary>
	/// Target scene of the current switch; BaseSceneLoaderFromSplash casts it to int and loads it
	/// as a build index.
	/// </summary>
	CGameSettings.EGameScenes 	m_newScene	= CGameSettings.EGameScenes.None;

	/// <summary>
	/// True from the start of a switch until DeletionOfLoadingScene runs.
	/// </summary>
	public bool IsSceneSwitching;
	/// <summary>
	/// The latest scene load or asset unload operation, overwritten at each step; CSceneLoadingLine
	/// reads its progress every frame.
	/// </summary>
	public AsyncOperation		aOp 	= null;

	[HideInInspector]
	public UIProgressBar progressBar = null;
	UILabel progressBarPer;

	/// <summary>
	/// Total step count for the running transition; Percentage divides by it, so each coroutine
	/// sets it before its first Percentage call.
	/// </summary>
	float						steps = 0f;

	UserService userService;
	/// <summary>
	/// Set by SwitchToNets and read once, then cleared, by GameFromMainMenu to choose the nets
	/// gameplay state.
	/// </summary>
	bool GoToNets = false;
	
	
	public CSceneLoadingHandler ()
	{
	}

	/// <summary>
	/// Authenticates only when a login id and password are stored, no issue from the last login is
	/// stored, and the device is online; the result arrives through OnSuccess or OnException on
	/// this object.
	/// </summary>
	IEnumerator loginuser()
	{
		App42API.Initialize("YOUR_APP42_API_KEY","YOUR_APP42_SECRET_KEY");
		userService = App42API.BuildUserService();
	
		string loginId =  PlayerPrefs.GetString("loginId",string.Empty);
		string loginPassword= PlayerPrefs.GetString("loginPassword",string.Empty);
		string issueOnLastLogin = PlayerPrefs.GetString("issueOnLastLogin",string.Empty);

		if(!string.IsNullOrEmpty(loginId) && string.IsNullOrEmpty(issueOnLastLogin) && !string.IsNullOrEmpty(loginPassword) && Singleton<NetworkManager>.Instance.IsOnline) {
			try
			{
				userService.AuthenticateWithAdditionalData ( loginId ,loginPassword,this);
			}
			catch (App42Exception ex)
			{
				int errorCode = ex.GetAppErrorCode();
				
				Debug.Log(string.Empty + ex.Message + "\tappErrorCode" + errorCode);
			}
		}

		// The whole body runs before this first yield, so the coroutine is finished by the time
		// StartCoroutine returns.
		yield return null;
	}

	/// <summary>
	/// Handles the App42 callback: when the user's force-clear-cache flag is set, it wipes all
	/// local data and asks the service to clear the flag.
	/// </summary>
	public void OnSuccess(System.Object response)
	{
		User user = (User)response;
		bool forceClear = user.GetForceClearCache();
		if(forceClear)
		{
			// Read before DeleteAll, because DeleteAll erases this key, and UpdateForceClearCache
			// needs the id.
			string loginId =  PlayerPrefs.GetString("loginId",string.Empty);
			PlayerPrefs.DeleteAll();
			
			SerializedSave.DeleteAllFile();
			Caching.CleanCache();
			// Deletes every top-level file in the persistent data folder; subfolders are left
			// alone.
			string[] filePaths = System.IO.Directory.GetFiles(Application.persistentDataPath);
			foreach (string filePath in filePaths)
				System.IO.File.Delete(filePath);
			
			userService.UpdateForceClearCache(loginId,false,this);
		}
	}
	
	/// <summary>
	/// Errors from the App42 calls are ignored here.
	/// </summary>
	public void OnException(System.Exception e)
	{	
	}
	
	/// <summary>
	/// Adds a scene by build index without unloading others and waits until it has finished
	/// loading.
	/// </summary>
	IEnumerator LoadLevelByWaiting (int SceneId) 
	{
		aOp = SceneManager.LoadSceneAsync (SceneId, LoadSceneMode.Additive);
		DebugUtils.Log(SceneId);
		while (!aOp.isDone) { yield return null; }
	}
	
	/// <summary>
	/// Starts the removal, then resets the state at once; the coroutine yields first, so the
	/// loading scene is still present for one more frame after IsSceneSwitching becomes false.
	/// </summary>
	public void DeletionOfLoadingScene ()
	{
		StartCoroutine (DeletionOfLoading ());
		m_newScene = CGameSettings.EGameScenes.None;
		m_currentScene = CGameSettings.EGameScenes.None;
		IsSceneSwitching = false;
	}
	
	IEnumerator DeletionOfLoading()
	{
		yield return null;
		Destroy (GameObject.FindGameObjectWithTag (CGameSettings.EGameScenes.LoadingScene.ToString()));
		yield return null;

		// Destroy takes effect at the end of the frame, so waiting lets the destroyed objects be
		// gone before unused assets are collected.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		aOp = Resources.UnloadUnusedAssets ();
		while (!aOp.isDone) { yield return null; }
		
		Scene loadingScene = SceneManager.GetSceneByName(CGameSettings.EGameScenes.LoadingScene.ToString());
		// GetSceneByName gives build index -1 when no such scene is loaded, so unloading is tried
		// only for a loaded scene.
		if (loadingScene.buildIndex > -1)
		{
			SceneManager.UnloadSceneAsync(CGameSettings.EGameScenes.LoadingScene.ToString());
		}
	}
	
	/// <summary>
	/// Only these pairs start a coroutine: Splash to Base, MenuUI to GameUI, GameUI to GameUI,
	/// GameUI to Empty and GameUI to GameScene_00. Any other pair starts nothing, and
	/// IsSceneSwitching stays true.
	/// </summary>
	public void SwitchLevel (CGameSettings.EGameScenes aFromScene, CGameSettings.EGameScenes aToScene)
	{
		IsSceneSwitching = true;
		m_currentScene = aFromScene;
		m_newScene = aToScene;
		switch (m_newScene) {
		case CGameSettings.EGameScenes.BaseScene:
			switch(m_currentScene) {
			case CGameSettings.EGameScenes.SplashScene:
				StartCoroutine (BaseSceneLoaderFromSplash ());
				break;
			}
			break;
		case CGameSettings.EGameScenes.GameSceneUI:
			switch (m_currentScene) {
			case CGameSettings.EGameScenes.MenuSceneUI:
				StartCoroutine (GameFromMainMenu ());
				// The started coroutine runs until its first yield before this unload is
				// requested, and the unload itself completes asynchronously.
				SceneManager.UnloadSceneAsync(m_currentScene.ToString());
				break;
			case CGameSettings.EGameScenes.GameSceneUI:
				StartCoroutine (GameSecondInning ());
				break;

			}
			break;
		case CGameSettings.EGameScenes.EmptyScene:
			switch (m_currentScene) {
			case CGameSettings.EGameScenes.GameSceneUI:
				StartCoroutine (MainMenuFromGame ());
				SceneManager.UnloadSceneAsync(m_currentScene.ToString());
				break;

			}
			break;
		case CGameSettings.EGameScenes.GameScene_00:
			switch (m_currentScene) {
			case CGameSettings.EGameScenes.GameSceneUI:
				StartCoroutine (RestartGame ());
				SceneManager.UnloadSceneAsync(m_currentScene.ToString());
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Reloads gameplay for the second innings in six progress steps, without unloading the UI
	/// scene it came from.
	/// </summary>
	IEnumerator GameSecondInning()
	{
		steps = 6.0f;
		float aStartTime = Time.realtimeSinceStartup;
		DebugUtils.Log("1 test GameSecondInning : "+(Time.realtimeSinceStartup-aStartTime));
		yield return StartCoroutine (AddLoadingScene ());
		StartCoroutine (GetProgressBarObject ());
		DebugUtils.Log("2 test : "+(Time.realtimeSinceStartup-aStartTime));
		Percentage (2);
		yield return new WaitForEndOfFrame();
		// Gameplay state is entered before the loading state is fetched and its game scene is
		// loaded.
		CGameFSM.Instance.TransitionTo (CGameState.StateEvents.GAMEPLAY_STATE, true);
		Percentage (3);
		yield return null;
		DebugUtils.Log("3 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return null;
		Percentage (4);
		CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();	
		yield return null;
		DebugUtils.Log("4 test : "+(Time.realtimeSinceStartup-aStartTime));
		Percentage (5);
		CLoadingState aState = CGameFSM.Instance.GetStateByTransitionEvent<CLoadingState>(CGameState.StateEvents.LOADING_STATE);
		yield return StartCoroutine (aState.LoadGameScene ());
		Percentage (6);
		DebugUtils.Log("5 test : "+(Time.realtimeSinceStartup-aStartTime));
		aState.AfterLoadingComplete ();
		yield return null;
		DebugUtils.Log("6 test : "+(Time.realtimeSinceStartup-aStartTime));
		DeletionOfLoadingScene ();
		DebugUtils.Log("7 test : "+(Time.realtimeSinceStartup-aStartTime));
	}

	/// <summary>
	/// Adds the loading scene, choosing build index 3 for 16:9 resolution and 8 otherwise.
	/// </summary>
	IEnumerator AddLoadingScene()
	{
		aOp = Application.LoadLevelAdditiveAsync(CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 3 : 8);
		while (!aOp.isDone) { yield return null; }
	}
	
	/// <summary>
	/// Returns from a match to the menu in ten steps: it destroys the game UI root, unloads
	/// GameScene_00 if loaded, frees assets, loads the menu scene and rebuilds pages, and lets
	/// TestGameEndReason pick the next state.
	/// </summary>
	IEnumerator MainMenuFromGame()
	{
		float aStartTime = Time.realtimeSinceStartup;
		steps = 10.0f;
		DebugUtils.Log("1 test MainMenuFromGame : "+(Time.realtimeSinceStartup-aStartTime));
		yield return StartCoroutine (AddLoadingScene ());		
		StartCoroutine (GetProgressBarObject ());
		// UIRoot is cleared before the old scene's objects are destroyed.
		CGameFSM.Instance.UIRoot = null;
		DebugUtils.Log("2 test : "+(Time.realtimeSinceStartup-aStartTime));
		Percentage (2);
		yield return null;
		Destroy (GameObject.FindGameObjectWithTag (m_currentScene.ToString()));
		DebugUtils.Log("3 test : "+(Time.realtimeSinceStartup-aStartTime));
		Percentage (3);
		yield return null;
		
		Scene loadedLevel = SceneManager.GetSceneByName(CGameSettings.EGameScenes.GameScene_00.ToString());
		if (loadedLevel.buildIndex > -1)
		{
			SceneManager.UnloadSceneAsync(loadedLevel);
		}
		
		Percentage (6);
		DebugUtils.Log("6 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return null;
		DebugUtils.Log("7 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		aOp = Resources.UnloadUnusedAssets ();
		DebugUtils.Log("8 test : "+(Time.realtimeSinceStartup-aStartTime));
		while (!aOp.isDone) { yield return null; }
		Percentage (7);
		DebugUtils.Log("9 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return StartCoroutine (LoadLevelByWaiting (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 4 : 6));
		DebugUtils.Log("10 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return new WaitForEndOfFrame();
		
		CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();	
		yield return new WaitForEndOfFrame();

		Percentage (10);
		DebugUtils.Log("11 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return StartCoroutine (CObjectBehaviourSingleton<CUIManager>.Instance.ReadyInstantiationForAllPages ());
		yield return new WaitForEndOfFrame();
		DebugUtils.Log("12 test : "+(Time.realtimeSinceStartup-aStartTime));
		TestGameEndReason ();
		DebugUtils.Log("13 test : "+(Time.realtimeSinceStartup-aStartTime));
	}
	
	/// <summary>
	/// The loading scene may not have created its root yet, so it searches again each frame until
	/// SCENE_LOADING exists. StartCoroutine runs the first search at once, so Percentage finds the
	/// fields set when the root is already present.
	/// </summary>
	IEnumerator GetProgressBarObject()
	{
		GameObject SCENE_LOADING = GameObject.Find ("SCENE_LOADING");
		while (SCENE_LOADING == null) {
			yield return null;
			SCENE_LOADING = GameObject.Find ("SCENE_LOADING");
		}
		// Expects the progress bar on the first child and the label at TextPanel/Percentage.
		progressBar = SCENE_LOADING.transform.GetChild (0).GetComponent <UIProgressBar>();
		progressBarPer = SCENE_LOADING.transform.Find ("TextPanel").Find ("Percentage").GetComponent<UILabel>();
		DebugUtils.Log (progressBar.name);
	}
	
	/// <summary>
	/// Sets the bar to value / steps and shows that fraction as a percent rounded up to a multiple
	/// of 5. For example, steps 9 and value 2 give 0.222, so 22 becomes 25%, while 13 of 13 gives
	/// 100%.
	/// </summary>
	private void Percentage(int value, string data = "")
	{
		// During GameFromMainMenu with the first-time user experience complete, every call shows a
		// full bar and 100%.
		if(data == "GameFromMainMenu" && CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Complete) {
			progressBar.value = 1.0f;
			progressBarPer.text = 100+"%";
		}
		else {
			progressBar.value = (value / steps);
			// Casting to int truncates before rounding up, so 0.846 becomes 84 and then shows as
			// 85%.
			int roundValue = (int)(progressBar.value * 100);
			if((roundValue) % 5 != 0) {
				roundValue = roundValue + (5 - (roundValue) % 5);
			}
			
			progressBarPer.text = roundValue+"%";
		}
	}

	/// <summary>
	/// Leaves the splash screen in nine steps: it adds the loading scene, starts the login,
	/// destroys the splash root, frees assets, loads the scene chosen by resolution and then the
	/// target scene, and rebuilds pages. It does not remove the loading scene itself.
	/// </summary>
	IEnumerator BaseSceneLoaderFromSplash()
	{
		steps = 9.0f;
		float aStartTime = Time.realtimeSinceStartup;
		DebugUtils.Log("1 test BaseSceneLoaderFromSplash : "+(Time.realtimeSinceStartup-aStartTime));
		yield return StartCoroutine( AddLoadingScene () );
		// The login runs beside the load; its App42 callbacks arrive later.
		StartCoroutine( loginuser() );
		StartCoroutine( GetProgressBarObject() );
		Percentage (1);
		DebugUtils.Log("2 test : "+(Time.realtimeSinceStartup-aStartTime));
		
		yield return new WaitForEndOfFrame();
	
		
		Destroy (GameObject.FindGameObjectWithTag (m_currentScene.ToString()));
		yield return null;
		DebugUtils.Log("3 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		aOp = Resources.UnloadUnusedAssets ();
		DebugUtils.Log("4 test : "+(Time.realtimeSinceStartup-aStartTime));
		while (!aOp.isDone) {
			DebugUtils.Log ("434234 test : "+(Time.realtimeSinceStartup-aStartTime));
			yield return null; 
		}


		DebugUtils.Log("5 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return StartCoroutine (LoadLevelByWaiting (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 4 : 6));
		DebugUtils.Log("6 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return new WaitForEndOfFrame();
		CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();	
		yield return new WaitForEndOfFrame();
		Percentage (2);
		DebugUtils.Log("7 test : "+(Time.realtimeSinceStartup-aStartTime));
		DebugUtils.Log ("wats the new scene......? " + m_newScene);
		// The enum value of the target scene is used directly as its build index.
		yield return StartCoroutine (LoadLevelByWaiting ((int)m_newScene));
		DebugUtils.Log("8 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return StartCoroutine (CObjectBehaviourSingleton<CUIManager>.Instance.ReadyInstantiationForAllPages ());
		yield return null;
		Percentage (9);
		DebugUtils.Log("9 test : "+(Time.realtimeSinceStartup-aStartTime));
	}
	
	/// <summary>
	/// Starts a match from the menu in thirteen steps. It passes its own name to Percentage, so a
	/// player past the first-time experience sees 100% throughout.
	/// </summary>
	IEnumerator GameFromMainMenu()
	{
		steps = 13.0f;
		float aStartTime = Time.realtimeSinceStartup;
		DebugUtils.Log("1 test GameFromMainMenu : "+(Time.realtimeSinceStartup-aStartTime));
		yield return StartCoroutine (AddLoadingScene ());
		StartCoroutine (GetProgressBarObject ());
		DebugUtils.Log("2 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return new WaitForEndOfFrame();
		Percentage (2, "GameFromMainMenu");
		CGameFSM.Instance.TransitionTo (GoToNets ? CGameState.StateEvents.NETS_GAMEPLEY_STATE : CGameState.StateEvents.GAMEPLAY_STATE, true);
		// Cleared right after use, so a later switch goes to normal gameplay unless SwitchToNets
		// is called again.
		GoToNets = false;
		CGameFSM.Instance.UIRoot = null;
		DebugUtils.Log("3 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return null;
		yield return null;
		Percentage (3, "GameFromMainMenu");
		DebugUtils.Log("4 test : "+(Time.realtimeSinceStartup-aStartTime));
		Destroy (GameObject.FindGameObjectWithTag (m_currentScene.ToString()));
		yield return null;
		DebugUtils.Log("5 test : "+(Time.realtimeSinceStartup-aStartTime));
		Percentage (4, "GameFromMainMenu");
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		// Image assets are released before UnloadUnusedAssets so that the unload can free them.
		Singleton<AssetBundleManager>.Instance.ReleaseImageAssets();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		aOp = Resources.UnloadUnusedAssets ();
		Percentage (5, "GameFromMainMenu");
		DebugUtils.Log("6 test : "+(Time.realtimeSinceStartup-aStartTime));
		while (!aOp.isDone) { yield return null; }
		Percentage (6, "GameFromMainMenu");
		DebugUtils.Log("7 test : "+(Time.realtimeSinceStartup-aStartTime));
		// Loads the gameplay scene by resolution, build index 5 for 16:9 and 7 otherwise.
		yield return StartCoroutine (LoadLevelByWaiting (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 5 : 7));
		Percentage (7, "GameFromMainMenu");
		DebugUtils.Log("8 test : "+(Time.realtimeSinceStartup-aStartTime));
			yield return null;
			CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();	
		yield return null;
		Percentage (8, "GameFromMainMenu");
		DebugUtils.Log("9 test : "+(Time.realtimeSinceStartup-aStartTime));

		CLoadingState aState = CGameFSM.Instance.GetStateByTransitionEvent<CLoadingState>(CGameState.StateEvents.LOADING_STATE);
		yield return StartCoroutine (aState.LoadGameScene ());
		Percentage (9, "GameFromMainMenu");
		DebugUtils.Log("10 test : "+(Time.realtimeSinceStartup-aStartTime));
		yield return StartCoroutine (CObjectBehaviourSingleton<CUIManager>.Instance.ReadyInstantiationForAllPages ());
		// The jump from 9 to 11 and then to 13 brings the bar to 100% before AfterLoadingComplete
		// runs.
		Percentage (11, "GameFromMainMenu");
		yield return null;
		Percentage (13, "GameFromMainMenu");
		DebugUtils.Log("11 test : "+(Time.realtimeSinceStartup-aStartTime));

		aState.AfterLoadingComplete ();
		yield return null;
		DeletionOfLoadingScene ();
		DebugUtils.Log("13 test : "+(Time.realtimeSinceStartup-aStartTime));

	}
	
	/// <summary>
	/// Chooses the state to enter after returning from a match, based on the current game mode.
	/// </summary>
	void TestGameEndReason()
	{		
		switch (CGameFSM.Instance.CurrentGameMode)
		{
		// Store and ManageTeam modes make no transition here.
		case CGameFSM.EGameMode.Store:
		case CGameFSM.EGameMode.ManageTeam:
			break;
		case CGameFSM.EGameMode.Multiplayer:
		{
			// Multiplayer goes to its own menu only when online and otherwise falls back to the
			// main menu.
			if(Singleton<NetworkManager>.Instance.IsOnline) 
			{							
				CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.Multiplayer;
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.MULTI_PLAYER_MAIN_MENU_STATE, false);
			}				
			else {
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.MAINMENU_STATE, false);
			}

		}
			break;
		case CGameFSM.EGameMode.WorldTour:
		{
			// After a forced quit the map is shown and the background filler page is removed.
			// Otherwise the results state is told to update the profile before it is entered.
			if (CGameSettings.GameForceQuit) {
				CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BG_Filler);
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE, false);
			} else {
				CGameFSM.Instance.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(true);
				CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
			}
		}
			break;
		case CGameFSM.EGameMode.WorldCup:
		{
			if (CGameSettings.GameForceQuit) {
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.MAINMENU_STATE, false);
			} else {
				CGameFSM.Instance.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(true);
				CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
			}
		}
			break;
		case CGameFSM.EGameMode.OnlyBatting:{
			// GetInt returns 0 when the key is missing, so a player with no stored favourite team
			// goes to the main menu.
			if(PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId") == 0) {
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.MAINMENU_STATE, false);
			} else {
				CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.OnlyBatting;
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE, false);
			}
			break;
		}
		default:
		{
			// Players past the first-time experience go to team selection in QuickMatch mode
			// unless the mode is Nets; everyone else goes to the main menu.
			if(CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete && 
			   CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Nets) 
			{
				CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.QuickMatch;
				CGameFSM.Instance.TransitionTo(CGameState.StateEvents.TEAMSELECTION_STATE, false);
			}
			else {
				CGameFSM.Instance.TransitionTo (CGameState.StateEvents.MAINMENU_STATE, false);
			}
			break;
		}
		}
	}

	public static CGameState.StateEvents _WdsTransitionState = CGameState.StateEvents.EVENTS_WDS_FIXTURES_STATE;

	/// <summary>
	/// Picks the menu-to-game path for the first innings; for any other innings it uses the
	/// game-to-game path, which leads to GameSecondInning.
	/// </summary>
	public void SwitchToGamePlay()
	{
		IsSceneSwitching = true;
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning) {
			MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel (CGameSettings.EGameScenes.MenuSceneUI, CGameSettings.EGameScenes.GameSceneUI);
		}
		else {
			MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel (CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.GameSceneUI);
		}
	}

	/// <summary>
	/// The flag set here is read by GameFromMainMenu, which this switch starts.
	/// </summary>
	public void SwitchToNets()
	{
		IsSceneSwitching = true;
		GoToNets = true;
		MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel (CGameSettings.EGameScenes.MenuSceneUI, CGameSettings.EGameScenes.GameSceneUI);
	}

	private void Log (string a_text)
	{
		DebugUtils.Log (a_text);
	}

	/// <summary>
	/// Restarts a match in ten steps: it destroys the UI root and the objects tagged GameScene,
	/// GameController and AvatarController, frees assets, reloads the game scene, rebuilds pages,
	/// and then triggers a match between the stored team ids.
	/// </summary>
	IEnumerator RestartGame()
	{
		float aStartTime = Time.realtimeSinceStartup;
		steps = 10.0f;
		Log("----------1 test RestartGame : " + (Time.realtimeSinceStartup - aStartTime));
		yield return StartCoroutine (AddLoadingScene ());		
		StartCoroutine (GetProgressBarObject ());
		CGameFSM.Instance.UIRoot = null;
		Percentage (2);
		Log ("2 test : " + (Time.realtimeSinceStartup - aStartTime));
		yield return null;
		Destroy (GameObject.FindGameObjectWithTag (m_currentScene.ToString()));
		Percentage (3);
		Log ("3 test : " + (Time.realtimeSinceStartup - aStartTime));
		yield return null;
		Destroy (GameObject.FindGameObjectWithTag ("GameScene"));
		Log ("4 test : " + (Time.realtimeSinceStartup - aStartTime));
		yield return null;
		GameObject[] aObjLst;
		// All objects with the tag are destroyed, not just the first one found.
		aObjLst = GameObject.FindGameObjectsWithTag ("GameController");
		for (int i=0; i<aObjLst.Length; i++)
		{
			Destroy (aObjLst[i]);
		}
		Percentage (4);
		Log ("5 test : " + (Time.realtimeSinceStartup - aStartTime));
		yield return null;
		aObjLst = GameObject.FindGameObjectsWithTag ("AvatarController");
		for (int i=0; i<aObjLst.Length; i++)
		{
			Destroy (aObjLst[i]);
		}
		Percentage (6);
		Log ("6 test : " + (Time.realtimeSinceStartup - aStartTime));
		yield return null;
		Log ("7 test : " + (Time.realtimeSinceStartup - aStartTime));
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		aOp = Resources.UnloadUnusedAssets ();
		Percentage (7);
		Log ("8 test : " + (Time.realtimeSinceStartup - aStartTime));
		while (!aOp.isDone) { yield return null; }
		Percentage (8);
		Log ("9 test : " + (Time.realtimeSinceStartup - aStartTime));
		yield return StartCoroutine (LoadLevelByWaiting (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9 ? 4 : 6));
		Log ("10 test : " + (Time.realtimeSinceStartup - aStartTime));
		yield return new WaitForEndOfFrame();
		CObjectBehaviourSingleton<CUIManager>.Instance.HideAllPages ();	
		yield return new WaitForEndOfFrame();
		Percentage (9);
		Log ("11 test : " + (Time.realtimeSinceStartup - aStartTime));
		yield return StartCoroutine (CObjectBehaviourSingleton<CUIManager>.Instance.ReadyInstantiationForAllPages ());
		yield return new WaitForEndOfFrame();
		Log ("12 test : " + (Time.realtimeSinceStartup - aStartTime));

		// Waits one second before the match is triggered and one more before the loading scene is
		// removed.
		yield return new WaitForSeconds (1.0f);

		Percentage (10);
		MBSingleton<CEventsManager>.Instance.TriggerMatch (CDataWDS.m_UserTeamId, CDataWDS.m_opponentTeamId);
		yield return new WaitForSeconds (1.0f);
		MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene ();
	}
	
	
	/// <summary>
	/// Unloads the named scene only when GetSceneByName finds it loaded, that is, when its build
	/// index is not -1.
	/// </summary>
	public void UnloadScene (CGameSettings.EGameScenes name)
	{
		Scene loadedLevel = SceneManager.GetSceneByName(name.ToString());
		if (loadedLevel.buildIndex > -1)
		{
			SceneManager.UnloadSceneAsync(loadedLevel);
		}
	}
	
	#endregion
}
