/*
 * Leaderboard screen that fetches scores in two steps and lets the player pick another team to
 * report. OnStart registers for the Score_Fetching_Completed event, sets the state to GetRank and,
 * when online, waits five seconds before asking ScoreManager for the player's ranking. Every reply
 * arrives through onFectchedData, which uses m_CurrentLeaderboardState to route it. The rank reply
 * fills the player's own strip and requests the global list; the list reply builds or reuses row
 * strips and resets the state to none. Clicking a row selects or deselects its team, and the
 * report buttons open the reason box and pass the selected name and reason to CGameFSM.
 */
using com.shephertz.app42.paas.sdk.csharp.game;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;



public class CLeaderBoardPage : CUIPage
{

    #region enums

    /// <summary>
    /// Says which reply the next Score_Fetching_Completed event is expected to carry. Both requests
    /// raise the same event, so this state is how onFectchedData tells the two apart.
    /// </summary>
    private enum eLeaderBoardState
    {
        none,
        GetRank,
        GetLeaderBoardList
    }

    #endregion

    #region variables

    /// <summary>
    /// Value that m_TeamToReportName holds when no row is selected; Reset writes it, and
    /// SetStripToSelectedDeselected compares row labels against it.
    /// </summary>
    private string m_DefaultTeamName = "Test";

    public UIGrid m_GridLeaderBoard;

    public GameObject m_StripLeaderBoard;

    /// <summary>
    /// Row strips created under m_GridLeaderBoard. The list only grows, and existing strips are
    /// reused by index for later results.
    /// </summary>
    public List<CLeaderBoardStrip> m_ListOfStrips;

    public GameObject m_ActiveReportButton;

    public GameObject m_DeactiveReportButton;

    public GameObject m_StateReasonBox;

    public UILabel m_TeamsNameToReportLabel;

    public UILabel m_PredefinedReason;

    public string m_TeamToReportName = null;


    public GameObject m_Loading;


    private eLeaderBoardState m_CurrentLeaderboardState = eLeaderBoardState.none;
    /// <summary>
    /// The player's own row, filled from the profile team name and the rank reply; its m_UsersRank
    /// is copied to every listed row.
    /// </summary>
    public CLeaderBoardStrip m_PlayerLeaderBoardList;

    /// <summary>
    /// -99 marks that no rank has been fetched yet; OnStart sets it back before each fetch.
    /// </summary>
    private int m_UserRank = -99;

    /// <summary>
    /// Number of entries requested for the global list.
    /// </summary>
    private int m_MaxRecords = 50;

    public UILabel m_BackHomeButtonText;

    #region Top Bar

    public CTopBarScript m_TopBarScriptScript;

    #endregion

    #endregion

    #region Inherited Functions

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.LEADER_BOARD_PAGE;
    }

    protected override void OnStop()
    {
        base.OnStop();
        Reset();
        // Deregistering on stop means score replies that arrive after the page stops are not
        // handled by it.
        EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.Score_Fetching_Completed, onFectchedData);

    }

    protected override void OnStart()
    {
        base.OnStart();

        //Update Top Bar

        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar(true);
        }

        // Reset runs before the profile fill so the report buttons start idle, and the loading
        // object is shown while no strips exist.
        Reset();

        m_PlayerLeaderBoardList.m_TeamNameString = CUserProfileRC.Instance.RCProfileData.TeamName;

        m_PlayerLeaderBoardList.m_TeamName.text = CUserProfileRC.Instance.RCProfileData.TeamName;

        EventManager.Instance.RegisterEvent(EventManager.eGameEvents.Score_Fetching_Completed, onFectchedData);

        // The back or home label depends on which state the FSM came from.
        if(CGameFSM.PreviousState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
        {
            m_BackHomeButtonText.text = "HOME";
        }
        else
        {
            m_BackHomeButtonText.text = "BACK";
        }
        

        m_UserRank = -99;
        // Setting GetRank here routes the next reply to UserRankFetched.
        m_CurrentLeaderboardState = eLeaderBoardState.GetRank;

        if (NetworkManager.Instance.IsOnline)
        {
            // Started by name, so the string must match the coroutine method.
            StartCoroutine("LoadLeaderBoardData");
        }
        else
        {
            // Offline, no score request is made; a generic popup with the connection-lost callback
            // is added instead.
            CUIManager.Instance.AddPage(EUIPageId.GENERIC_POPUP, GameFSM.OnLoginAccountInternetConnectionLost);
        }
    }

    #endregion

    #region Custom Methods

    private IEnumerator LoadLeaderBoardData()
    {
        yield return new WaitForSeconds(5);

        ScoreManager.Instance.GetUserRanking();
    }

    /// <summary>
    /// Calls after getting the User Ranking
    /// </summary>
    /// <param name="a_Game"></param>
    public void UserRankFetched(Game a_Game)
    {

        // A null Game or an empty score list leaves the state at GetRank, so the global list is
        // not requested.
        if (a_Game != null && a_Game.GetScoreList().Count > 0)
        {
            // Only the first score entry is used as the player's own ranking. The state moves to
            // list fetching only when a Game with a score is returned.
            Game.Score theScore = a_Game.GetScoreList()[0];

            // int.Parse throws if the rank string is not an integer. The rank is stored on the
            // player's strip so that rows showing the same rank skip their click handler in
            // CLeaderBoardStrip.AddEventDelegate.
            m_UserRank = int.Parse(theScore.GetRank());
            m_PlayerLeaderBoardList.m_UsersRank = m_UserRank;

            m_PlayerLeaderBoardList.m_Rank.text = m_UserRank.ToString();

            m_PlayerLeaderBoardList.m_Points.text = theScore.GetValue().ToString();

            // The state must change before the list request so that its reply is routed to
            // UpdateLeaderBoardElementData.
            m_CurrentLeaderboardState = eLeaderBoardState.GetLeaderBoardList;

            ScoreManager.Instance.GetGlobalLeaderBoard(m_MaxRecords);
        }
    }

    /// <summary>
    /// We are assuming that the best object will be on first.
    /// </summary>
    /// <param name="a_Game"></param>
    private void UpdateLeaderBoardElementData(Game a_Game)
    {

        // Clearing the state first means any further score events only hide the loading object in
        // onFectchedData.
        m_CurrentLeaderboardState = eLeaderBoardState.none;

        if (m_ListOfStrips == null)
        {
            m_ListOfStrips = new List<CLeaderBoardStrip>();
        }

        List<Game.Score> theScoreListTemp = new List<Game.Score>();


        theScoreListTemp = a_Game.GetScoreList().ToList<Game.Score>();

        //Creating Strips.
        if (m_ListOfStrips.Count < theScoreListTemp.Count)
        {
            // Only the shortfall is instantiated from the m_StripLeaderBoard prefab. For example,
            // with 10 strips and 50 scores, indices 10 to 49 are added as grid children.
            for (int i = m_ListOfStrips.Count; i < theScoreListTemp.Count; i++)
            {
                m_ListOfStrips.Add(NGUITools.AddChild(m_GridLeaderBoard.gameObject, m_StripLeaderBoard).GetComponent<CLeaderBoardStrip>());
            }
        }

        for (int j = 0; j < theScoreListTemp.Count; j++)
        {



            DebugUtils.Log(j + " X--------------------------------------------");
            m_ListOfStrips[j].m_UsersRank = m_PlayerLeaderBoardList.m_UsersRank;

            // The rank label is the list position plus one, not a rank read from the score, so
            // index 0 shows 1.
            m_ListOfStrips[j].m_Rank.text = (j + 1).ToString();

            //Means the entry is not void
            if (string.IsNullOrEmpty(theScoreListTemp[j].GetUserName()) == false)
            {
                if (string.IsNullOrEmpty(theScoreListTemp[j].GetValue().ToString()) == false)
                {
                    // The player's team is recognised by exact name match with the profile team
                    // name.
                    if (theScoreListTemp[j].GetUserName() == CUserProfileRC.Instance.RCProfileData.TeamName)
                    {
                        m_ListOfStrips[j].m_MyTeamBG.SetActive(true);
                    }

                    m_ListOfStrips[j].m_TeamNameString = theScoreListTemp[j].GetUserName();

                    m_ListOfStrips[j].m_TeamName.text = theScoreListTemp[j].GetUserName();

                    m_ListOfStrips[j].m_Points.text = theScoreListTemp[j].GetValue().ToString();
                }
                else
                {
                    // Entries with an empty name or empty value text get a placeholder name and
                    // "00" points.
                    m_ListOfStrips[j].m_TeamNameString = "TEAM NAME NOT AVAIABLE";

                    m_ListOfStrips[j].m_TeamName.text = "TEAM NAME NOT AVAIABLE";

                    m_ListOfStrips[j].m_Points.text = "00";
                }
            }
            else
            {
                m_ListOfStrips[j].m_TeamNameString = "TEAM NAME NOT AVAIABLE";

                m_ListOfStrips[j].m_TeamName.text = "TEAM NAME NOT AVAIABLE";

                m_ListOfStrips[j].m_Points.text = "00";
            }

            // NGUI resolves TeamToReportName by name on this page and reads the strip's
            // m_TeamNameString field when the click fires, so the handler gets the name held at
            // click time.
            EventDelegate theEventDelegate = new EventDelegate(this, "TeamToReportName");

            theEventDelegate.parameters[0] = new EventDelegate.Parameter(m_ListOfStrips[j], "m_TeamNameString");

            m_ListOfStrips[j].AddEventDelegate(theEventDelegate);
        }
        // Lays the grid out again after children were added.
        m_GridLeaderBoard.Reposition();
    }

    /// <summary>
    /// This function is an event delegate to perform action when the button will be clicked.
    /// </summary>
    private void TeamToReportName(string a_TeamName)
    {
        // Selection is frozen while the reason box is open. Clicking the selected team again
        // deselects it through Reset, and clicking a different team selects it and enables the
        // report button.
        if (m_StateReasonBox.activeSelf == false)
        {
            if (m_TeamToReportName != a_TeamName)
            {

                m_TeamToReportName = a_TeamName;

                m_ActiveReportButton.SetActive(true);

                m_DeactiveReportButton.SetActive(false);

                SetStripToSelectedDeselected();
            }
            else
            {
                Reset();
            }
        }

    }

    #region button Events
    //Activates reason window
    public void OnReportButtonClicked()
    {
        if (m_StateReasonBox.activeSelf == false)
        {
            // This only runs when the box is inactive, so the toggle opens it here.
            m_StateReasonBox.SetActive(!m_StateReasonBox.activeSelf);
        }
        CGameFSM.Instance.OnLeaderBoardButtonsClicked();
    }

    /// <summary>
    /// Cancel function for element selected for report.
    /// </summary>
    public void OnReportNameCancleButtonClicked()
    {
        m_StateReasonBox.SetActive(!m_StateReasonBox.activeSelf);

        Reset();
        CGameFSM.Instance.OnLeaderBoardButtonsClicked();

    }

    /// <summary>
    /// Send function for element selected for report.
    /// </summary>
    public void OnReportNameSendButtonClicked()
    {
        m_StateReasonBox.SetActive(!m_StateReasonBox.activeSelf);
        // The label text is read before Reset, which sets it to null; calling Reset first would
        // send no name.
        CGameFSM.Instance.OnLeaderBoardReportTeamNameClicked(0, m_TeamsNameToReportLabel.text, m_PredefinedReason.text);
        Reset();
    }

    //Just in case we have someting to do with the next button
    public void OnNextButtonPressed()
    {
        GameFSM.OnLeaderBoardBackClicked();
    }

    public void OnBackButtonPressed()
    {
        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, r_ShouldStore: false);
    }
    #endregion

    #region Helping Funcitons

    /// <summary>
    /// This function is called initilaly and add reset the report button and removes the selection.
    /// </summary>
    private void Reset()
    {
        // The loading object is shown only while no strips exist yet.
        if (m_ListOfStrips.Count <= 0)
        {
            if (m_Loading != null)
            {
                m_Loading.SetActive(true);
            }
        }
        else
        {
            if (m_Loading != null)
            {
                m_Loading.SetActive(false);
            }
        }

        m_ActiveReportButton.SetActive(false);

        m_DeactiveReportButton.SetActive(true);

        // Returning to the placeholder name makes the following pass remove the row highlights.
        m_TeamToReportName = m_DefaultTeamName;

        m_TeamsNameToReportLabel.text = null;

        SetStripToSelectedDeselected();
    }

    /// <summary>
    /// This function is called when a strip is selected and a single loop is OK.
    /// </summary>
    private void SetStripToSelectedDeselected()
    {

        // Single pass: a row whose label text equals m_TeamToReportName is highlighted and its
        // text copied to the report label, and every other row is unhighlighted. If several rows
        // match, the last one's text is kept.
        for (int i = 0; i < m_ListOfStrips.Count; i++)
        {

            if (m_TeamToReportName == m_ListOfStrips[i].m_TeamName.text)
            {

                m_ListOfStrips[i].m_TeamSelectedBG.SetActive(true);

                //Since we are going by reference, we are using team name in the highlighted box to send it to the report Team name.
                m_TeamsNameToReportLabel.text = m_ListOfStrips[i].m_TeamName.text;
            }
            else
            {

                m_ListOfStrips[i].m_TeamSelectedBG.SetActive(false);
            }
        }
    }
    #endregion

    #region Events 
    /// <summary>
    /// On Fetched data event
    /// </summary>
    /// <param name="a_args"></param>
    private void onFectchedData(object[] a_args)
    {
        Game theGame = null;


        DebugUtils.Log("This is called");

        if (a_args != null)
        {

            // Index 1 of the event arguments is cast to Game without a type check, so any other
            // type there throws InvalidCastException.
            theGame = (Game)a_args[1];

            // With the state at none, the Game is ignored, but the loading object is still hidden
            // below.
            if (m_CurrentLeaderboardState == eLeaderBoardState.GetRank)
            {
                UserRankFetched(theGame);
            }
            else if (m_CurrentLeaderboardState == eLeaderBoardState.GetLeaderBoardList)
            {
                UpdateLeaderBoardElementData(theGame);
            }

            if (m_Loading != null)
            {
                m_Loading.SetActive(false);
            }
        }
    }

    /// <summary>
    /// On Press Daily objective button
    /// </summary>
    public void OnClickDailyObjective()
    {
        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.DAILY_OBJECTIVE_STATE);
    }

    /// <summary>
    /// On Press Profile button
    /// </summary>
    public void OnClickProfile()
    {
        CGameFSM.Instance.OpenProfilePageClicked();
    }

    /// <summary>
    /// On Press Achievement button
    /// </summary>
    public void OnClickAchievement()
    {
        CGameFSM.Instance.OnAchievementsClicked();
    }

    #endregion
    #endregion

    public void ScrollerBaseClicked()
    {
        DebugUtils.Log("I am clicked");
    }
}
