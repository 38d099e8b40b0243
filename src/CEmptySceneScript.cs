/*
 * Routes the game to its next state once the scene at build index 2 finishes loading, choosing by
 * the current game mode held in CGameFSM and by flags in CGameSettings. Store and ManageTeam leave
 * the state as it is. World Tour and World Cup branch on whether the game was force-quit. Every
 * other mode picks login, team selection or the main menu from the skip flag and the FTUE status.
 */
using UnityEngine;

public class CEmptySceneScript : MonoBehaviour 
{
	/// <summary>
	/// Unity calls this after each scene load; any index other than 2 is ignored.
	/// </summary>
	void OnLevelWasLoaded(int lLevelNumber)
	{
		if(lLevelNumber == 2)
		{
            switch (CGameFSM.Instance.CurrentGameMode)
            {
                case CGameFSM.EGameMode.Store:
                case CGameFSM.EGameMode.ManageTeam:
                    break;
                case CGameFSM.EGameMode.WorldTour:
                    if (CGameSettings.GameForceQuit == true)
                    {
                        // The filler background page is removed before the World Tour fixture
                        // state is entered.
                        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BG_Filler);
                        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_TOUR_TROPHY_FIXTURE_STATE, false);
                    }
                    else
                    {
                        // The results state is fetched and flagged to update the profile before
                        // the transition, so the flag is already set when that state is entered.
                        CGameFSM.Instance.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(true);
                        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
                    }
                   
                    break;
                case CGameFSM.EGameMode.WorldCup:
                    if(CGameSettings.GameForceQuit == true)
                    {
                        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
                    }
                    else
                    {
                        // World Cup goes to the same World Tour results state and sets the same
                        // profile-update flag.
                        CGameFSM.Instance.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(true);
                        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
                    }
                    break;
                default:
                    // Show the appropriate page depending on the GameMode
                    // If we are doing a quick match, go to the team selection page so the user can select their team
                    if (CGameSettings.SkipFTUEClicked == true)
                    {
                        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.LOGIN_STATE, false);
                    }
                    else if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete
                        && CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Nets)
                    {
                        // The mode is switched to QuickMatch before the transition so team
                        // selection sees it; Nets is excluded by the condition above and falls
                        // through to the main menu.
                        CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.QuickMatch;
                        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.TEAMSELECTION_STATE, false);
                    }
                    else
                    {
                        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
                    }
                    break;
            }
		}
	}
}
