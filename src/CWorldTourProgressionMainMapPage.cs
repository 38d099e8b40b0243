/*
 * Drives the world tour main map screen, which shows one country (season) at a time, one trophy
 * (fixture) of that season, and a strip per opponent team of that fixture. OnStart reads the tour
 * data and dims locked countries. SetUpTopBar, which needs that data, then fills the trophy
 * counter, picks a starting country and builds the trophies popup. The country and trophy arrows
 * cycle through the season and fixture lists with wraparound, and each change flows through
 * setCountryData, updateTrophies or updateTrophyData into loadFixtures, which rebuilds the match
 * strips. A strip's button ends in TrophyFixturesPlayClicked, which either starts the fixture or
 * opens a confirmation popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CWorldTourProgressionMainMapPage : CUIPage
{
    public CTopBarScript m_TopBarScriptScript;

    /// <summary>
    /// Tour data read from GameFSM in OnStart; every method below that walks m_lstOfSeason relies
    /// on it having been set there first.
    /// </summary>
    public CWorldTour m_WorldTourData;
    /// <summary>
    /// Country controllers are matched to seasons by m_Id, not by list position; activateTeam shows
    /// only the one whose id equals m_SelectedCountryID.
    /// </summary>
    public List<CCountryElementUIController> m_ListCountryUIController;
    public CSeason m_SelectedCountrySeason;
    public CFixtures m_SelectedTrophyFixture;
    /// <summary>
    /// Holds a season id, not a list index; the country arrows find its position by searching
    /// m_lstOfSeason for it.
    /// </summary>
    public int m_SelectedCountryID;
    public UILabel m_WonTrophyCountLabel;
    public GameObject m_MyTrophiesPopUp;

    public UIGrid m_GridForTrophyPopup;
    public GameObject m_GridElement;
    /// <summary>
    /// Set by RegisterEventForCountrySelect and invoked by SelectedCountryTour only when it is not
    /// null.
    /// </summary>
    Action<int> m_CountrySelectedAction;
    /// <summary>
    /// Strips of the trophies popup, built once by LoadTrophyPopup; a non-empty list stops them
    /// from being built again.
    /// </summary>
    public List<CWorldTourMyTrophiesStripController> m_ListOfTrohpiesPerFixture;

    public GameObject m_LockImage, m_TrophyLockImage;
    public UI2DSprite m_TrophyImage;
    public UILabel m_TrophyName;
    public UILabel m_TrophyDifficulty;
    public UILabel m_TrophyPlayed;
    public UILabel m_TrophyPoints;
    /// <summary>
    /// Indexed by updateTrophyData with 0 bronze, 1 silver, 2 gold and 3 international, so it needs
    /// at least four sprites.
    /// </summary>
    public List<Sprite> m_ListOfTrohpiesTextures;
    /// <summary>
    /// Position in m_CurrentSeason.m_lstOfFixtures of the shown trophy; -1 until updateTrophies
    /// picks one.
    /// </summary>
    private int trophyIndex = -1;
    public UIGrid m_MatchesGrid;
    public GameObject m_MatchesGridElement;
    
    /// <summary>
    /// One controller per team of m_CurrentFixture, rebuilt by loadFixtures; a strip's position in
    /// this list is the index handed to TrophyFixturesPlayClicked.
    /// </summary>
    List<CWTFixtureStripUIController> m_ListOfFixturesMatchesUI;
    /// <summary>
    /// True once UpdateMatchStripUIDetails has marked the first not-played match as next, in which
    /// case TrophyFixturesPlayClicked keeps that opponent rather than the clicked strip's.
    /// </summary>
    bool m_SetNextMatchToPlay;

    public CSeason m_CurrentSeason;
    public CFixtures m_CurrentFixture;
    /// <summary>
    /// Indexed in step with m_lstOfSeason, so it needs at least as many sprites as there are
    /// seasons.
    /// </summary>
    public UI2DSprite[] m_ProgressBarContries;
    GameObject centralsprite;

    public void RegisterEventForCountrySelect(Action<int> a_CountrySelectedAction)
    {
        m_CountrySelectedAction = a_CountrySelectedAction;
    }

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE;
    }

    public override void Instantiations()
    {
        base.Instantiations();
    }
    protected override void OnStart()
    {
        base.OnStart();
        // Starts on the ongoing season if there is one; otherwise m_SelectedCountryID keeps its
        // serialized value until SetUpCountryElementUI chooses a country.
        m_WorldTourData = GameFSM.WorldTourData.Tour;
        if (m_WorldTourData != null && m_WorldTourData.OnGoingSeason != null)
        {
            m_SelectedCountryID = m_WorldTourData.OnGoingSeason.m_iID;
        }
        if (m_ListOfTrohpiesPerFixture ==null)
        m_ListOfTrohpiesPerFixture = new List<CWorldTourMyTrophiesStripController>();

        // Half-transparent white, used to dim the frame of each locked season's progress bar.
        Color Grey = Color.white;
        Grey.a = 0.5f;
        for (int i = 0; i < m_WorldTourData.m_lstOfSeason.Count; i++)
        {
            if (m_WorldTourData.m_lstOfSeason[i].LockSeason)
            {
                // The bar itself is hidden and its parent's UI2DSprite is dimmed, so each bar's
                // parent must carry that component.
                m_ProgressBarContries[i].gameObject.SetActive(false);
                m_ProgressBarContries[i].gameObject.transform.parent.gameObject.GetComponent<UI2DSprite>().color = Grey;
            }
        }
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    public void SetUpTopBar()
    {
        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar(true);
        }
        // A world cup win adds exactly one to the counter however many there were. Example: 2
        // world cup wins, 5 tour trophies and a total of 20 show "6 / 20".
        int count = 0;
        if (GameFSM.m_NoOfWorldCupWon > 0)
        {
            count++;
        }
        count  += m_WorldTourData.TrophyWonCount;
        m_WonTrophyCountLabel.text = count.ToString() + " / " + m_WorldTourData.TotalTrophyCount;
        // Runs before LoadTrophyPopup; SetUpCountryElementUI also picks the country and trophy
        // shown in the detail panels.
        SetUpCountryElementUI();
        LoadTrophyPopup();
    }

    private void SetUpCountryElementUI()
    {

        // Becomes true after the first eligible season is selected, so only that season refreshes
        // the detail panels.
        bool isFirstCountry = false;
        m_LockImage.SetActive(false);
        // Both loops run backwards, so the selected country is the unlocked active season with the
        // highest index. Example: with seasons 0 to 4 where 3 and 4 are locked, season 2 is
        // selected.
        for (int i = m_WorldTourData.m_lstOfSeason.Count - 1; i >= 0; i--)
        {
            for (int j = m_ListCountryUIController.Count - 1; j >= 0; j--)
            {
                // Controllers of seasons that are not active are skipped and keep whatever state
                // they already had.
                if (m_ListCountryUIController[j].m_Id == m_WorldTourData.m_lstOfSeason[i].m_iID && m_WorldTourData.m_lstOfSeason[i].ActiveSeason)
                {
                    if ( !m_WorldTourData.m_lstOfSeason[i].LockSeason)
                    {
                        m_ListCountryUIController[j].m_IsCountryActive = !m_WorldTourData.m_lstOfSeason[i].LockSeason;
                        if (!isFirstCountry)
                        {
                            m_SelectedCountryID = m_WorldTourData.m_lstOfSeason[i].m_iID;
                            // Same refresh order as the country arrows: show the country, the lock
                            // icon, the season data, then the trophy.
                            activateTeam();
                            setCountryLocked();
                            setCountryData();
                            updateTrophies();
                        }
                        isFirstCountry = true;
                    }
                    else
                    {
                        m_ListCountryUIController[j].m_IsCountryActive = false;
                    }

                    // Every matched controller, locked or not, receives its season and is set up.
                    m_ListCountryUIController[j].m_Season = m_WorldTourData.m_lstOfSeason[i];
                    m_ListCountryUIController[j].SetUpCountry(true);
                }
            }
        }
    }

    private void activateTeam()
    {
        // Only controllers whose id matches stay active, so an id that matches no controller hides
        // them all.
        for (int i = 0; i < m_ListCountryUIController.Count; i++)
        {
            if (m_SelectedCountryID == m_ListCountryUIController[i].m_Id)
            {
                m_ListCountryUIController[i].gameObject.SetActive(true);
            }
            else
            {
                m_ListCountryUIController[i].gameObject.SetActive(false);
            }
        }
    }

    private void setCountryLocked()
    {
        // If no season has the selected id, the lock icon keeps its previous state.
        for (int i = 0; i < m_WorldTourData.m_lstOfSeason.Count; i++)
        {
            if (m_SelectedCountryID == m_WorldTourData.m_lstOfSeason[i].m_iID)
            {
                if (m_WorldTourData.m_lstOfSeason[i].LockSeason)
                {
                    m_LockImage.SetActive(true);
                }
                else
                {
                    m_LockImage.SetActive(false);
                }
                break;
            }
        }
    }

    public void CountryPrevious()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        // Steps back one season with wraparound, so from index 0 the last season is chosen. If the
        // current id is not found it stays unchanged, but the panels below are still refreshed.
        for (int i = 0; i < m_WorldTourData.m_lstOfSeason.Count; i++)
        {
            if (m_SelectedCountryID == m_WorldTourData.m_lstOfSeason[i].m_iID)
            {
                if (i > 0)
                {
                    m_SelectedCountryID = (m_WorldTourData.m_lstOfSeason[i - 1].m_iID);
                }
                else
                {
                    m_SelectedCountryID = (m_WorldTourData.m_lstOfSeason[m_WorldTourData.m_lstOfSeason.Count - 1].m_iID);
                }
                break;
            }
        }
        activateTeam();
        setCountryLocked();
        setCountryData();
        updateTrophies();
    }

    public void CountryNext()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        // Steps forward with wraparound. Example: with three seasons and the current one at index
        // 2, index 0 is chosen.
        for (int i = 0; i < m_WorldTourData.m_lstOfSeason.Count; i++)
        {
            if (m_SelectedCountryID == m_WorldTourData.m_lstOfSeason[i].m_iID)
            {
                if (i >= m_WorldTourData.m_lstOfSeason.Count - 1)
                {
                    m_SelectedCountryID = (m_WorldTourData.m_lstOfSeason[0].m_iID);
                }
                else
                {
                    m_SelectedCountryID = (m_WorldTourData.m_lstOfSeason[i + 1].m_iID);
                }
                break;
            }
        }
        activateTeam();
        setCountryLocked();
        setCountryData();
        updateTrophies();
    }

    private void setCountryData()
    {
        // Browsing is persisted: the selected season becomes the ongoing season of the tour and
        // the tour data is saved at once.
        GameFSM.setSelectedWorldTourCountryId(m_SelectedCountryID);
        
        // If no season id matches, m_SelectedCountrySeason keeps its earlier value.
        foreach (CSeason it in m_WorldTourData.m_lstOfSeason)
        {
            if (it.m_iID == m_SelectedCountryID)
            {
                m_SelectedCountrySeason = it;
                break;
            }
        }
        CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason = m_SelectedCountrySeason;
        CGameFSM.Instance.CurrentTourData.saveWorldTourData();
        // updateTrophies reads m_CurrentSeason, so this has to run before it.
        m_CurrentSeason = m_SelectedCountrySeason;
    }

    private void updateTrophies()
    {
        List<CFixtures> trophyList = m_CurrentSeason.m_lstOfFixtures;
        // Scans from the end for the last unlocked fixture, and index 0 is taken even if locked.
        // Example: lock flags [false, false, true, true] select index 1, and all locked selects
        // index 0. An empty list selects nothing and leaves trophyIndex as it was.
        for (int i = trophyList.Count -1 ; i >=0 ; i--)
        {
            if (!trophyList[i].m_bLock || i == 0)
            {
                trophyIndex = i;
                updateTrophyData(trophyList[i]);
                break;
            }
        }
    }

    private void updateTrophyData(CFixtures a_Fixture)
    {

        int textureIndex = 0;
        // A status outside these four cases keeps texture index 0.
        switch (a_Fixture.m_FixtureStatus)
        {
            case CFixtures.EFixtureStatus.DomesticBronze:
                textureIndex = 0;
                break;
            case CFixtures.EFixtureStatus.DomesticSliver:
                textureIndex = 1;
                break;
            case CFixtures.EFixtureStatus.DomesticGold:
                textureIndex = 2;
                break;
            case CFixtures.EFixtureStatus.International:
                textureIndex = 3;
                break;
        }
        m_TrophyImage.sprite2D = m_ListOfTrohpiesTextures[textureIndex];
        m_TrophyName.text = a_Fixture.m_strFixtureName;
        m_TrophyDifficulty.text = CTrophyDetails.CalculateDifficultyLevel(a_Fixture).ToString();
        // Shows matches played over the number of teams. Example: 3 played with 5 teams reads
        // "3/5".
        m_TrophyPlayed.text = string.Format("{0}/{1}", a_Fixture.m_MatchPlayed, a_Fixture.m_lstOfTeam.Count);
        m_TrophyPoints.text = a_Fixture.UserPointForFixture.ToString();
        m_TrophyLockImage.SetActive(a_Fixture.m_bLock);


        List<CFixtures> trophyList = m_CurrentSeason.m_lstOfFixtures;
        // Every caller passes the fixture at trophyIndex; the fixture with that id becomes the
        // season's ongoing fixture when unlocked, and a locked one clears it.
        for (int i = 0; i < trophyList.Count; i++)
        {
            if (trophyList[i].m_iID == trophyList[trophyIndex].m_iID)
            {
                if (!trophyList[i].m_bLock)
                {
                    m_CurrentSeason.OnGoingFixture = trophyList[i];
                }
                else
                {
                    m_CurrentSeason.OnGoingFixture = null;
                }
            }
        }

        // loadFixtures reads m_CurrentFixture, so it is assigned first.
        m_CurrentFixture = trophyList[trophyIndex];
        loadFixtures();
    }

    public void TrophiesPrevious()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        List<CFixtures> trophyList = m_CurrentSeason.m_lstOfFixtures;
        // Wraps from the first fixture to the last and, unlike updateTrophies, does not skip
        // locked fixtures. Example: with 4 fixtures at index 0, index 3 is shown.
        if (trophyIndex > 0)
        {
            trophyIndex = trophyIndex - 1;
        }
        else
        {
            trophyIndex = trophyList.Count - 1;
        }
        updateTrophyData(trophyList[trophyIndex]);
    }

    public void TrophiesNext()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        List<CFixtures> trophyList = m_CurrentSeason.m_lstOfFixtures;
        // Wraps from the last fixture back to index 0, locked fixtures included.
        if (trophyIndex >= trophyList.Count - 1)
        {
            trophyIndex = 0;
        }
        else
        {
            trophyIndex = trophyIndex + 1;
        }
        updateTrophyData(trophyList[trophyIndex]);
    }

    private void loadFixtures()
    {
        // Every existing strip under the grid is destroyed before new ones are added, so strips of
        // the previous fixture do not remain.
        if (m_MatchesGrid != null)
        {
            BetterList<Transform> List = new BetterList<Transform>();
            List = m_MatchesGrid.GetChildList();
            foreach (Transform t in List)
            {
                NGUITools.Destroy(t.gameObject);
            }
        }

        if (m_ListOfFixturesMatchesUI != null)
        {
            m_ListOfFixturesMatchesUI.Clear();
        }
        m_ListOfFixturesMatchesUI = null;
        if (m_ListOfFixturesMatchesUI == null)
        {
            m_ListOfFixturesMatchesUI = new List<CWTFixtureStripUIController>();
        }
        // A locked fixture stops here with an empty grid and an empty strip list, and
        // UpdateMatchStripUIDetails is not called.
        if (m_CurrentFixture.m_bLock)
        {
            return;
        }

        if (m_CurrentFixture != null && m_CurrentFixture.m_lstOfTeam != null && m_MatchesGrid != null)
        {
            // Adds one strip per team from the m_MatchesGridElement prefab; Reposition then lays
            // the new children out.
            for (int i = 0; i < m_CurrentFixture.m_lstOfTeam.Count; i++)
            {
                m_ListOfFixturesMatchesUI.Add(NGUITools.AddChild(m_MatchesGrid.gameObject, m_MatchesGridElement).GetComponent<CWTFixtureStripUIController>());
            }
        }
        if (m_MatchesGrid != null)
        {
            m_MatchesGrid.Reposition();
        }
        UpdateMatchStripUIDetails();
    }

    /// <summary>
    /// Fills the strips in list order from the team at teamIndex in m_CurrentFixture.m_lstOfTeam;
    /// the local trophyIndex counts strips and is a separate variable from the field of the same
    /// name.
    /// </summary>
    void UpdateMatchStripUIDetails()
    {
        int Matchid = 0;
        int teamIndex = 0;
        int trophyIndex = 0;
        // Reset before the loop so only the first not-played match of this fixture receives the
        // PLAY button.
        m_SetNextMatchToPlay = false;
        if (m_ListOfFixturesMatchesUI != null)
        {
            foreach (var a_Strip in m_ListOfFixturesMatchesUI)
            {
                CIGTeam team = GameFSM.TeamData.GetTeamByID(m_CurrentFixture.m_lstOfTeam[teamIndex].m_iID);
                Matchid = m_CurrentFixture.m_lstOfTeam[teamIndex].m_iMatchID;
                a_Strip.m_MatchStatus = m_CurrentFixture.m_lstOfTeam[teamIndex].m_MatchStatus;
                 // A null or empty user team name is replaced with a fixed label before any strip
                 // is filled.
                 if (CGameSettings.UserTeamName == string.Empty || CGameSettings.UserTeamName == null)
                {
                    CGameSettings.UserTeamName = "PLAYER TEAM NAME";
                }
                // teamIndex advances only in this branch, so when a team id is not found the next
                // strip reads the same team again while the strip counter still moves on.
                if (team != null)
                {
                    a_Strip.m_PlayerTeamName.text = CUserProfileRC.Instance.RCProfileData.TeamName;
                    a_Strip.m_OpponentTeamName.text = team.m_strTeamName;
                    if(team.TeamDifficulty == CIGTeam.ETeamDifficulty.Pro)
                        a_Strip.m_DifficultyLevel.text = "Professional";
                     else if(team.TeamDifficulty == CIGTeam.ETeamDifficulty.WorldClass)
                        a_Strip.m_DifficultyLevel.text = "World Class";
                    else
                        a_Strip.m_DifficultyLevel.text = team.TeamDifficulty.ToString();

                    if (team.m_strAssetExtension == "Afghanistan_domestic")
                    {
                        Debug.Log(team.m_iID + " -- " +  team.TeamLevelDifficulty.ToString());
                    }

                   // Replaces the difficulty text set just above with a level number, which is the
                   // match difficulty from WorldTourMatchInfoData plus one. Example: difficulty 0
                   // reads "Level 1".
                   a_Strip.m_DifficultyLevel.text = "Level " +  (WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(Matchid).m_MatchDifficulty + 1).ToString();
                    // Only the first NotPlayed strip becomes the selected opponent and shows PLAY;
                    // later NotPlayed strips show just the status text.
                    switch (m_CurrentFixture.m_lstOfTeam[teamIndex].m_MatchStatus)
                    {
                        case CWorldTourTeam.EMatchStatus.NotPlayed:
                            a_Strip.m_Results.text = "Not Played";
                            if (!m_SetNextMatchToPlay)
                            {
                                // The opponent is read at the strip counter, which equals
                                // teamIndex as long as every team id resolves.
                                m_CurrentFixture.m_selectedOpponentTeam = m_CurrentFixture.m_lstOfTeam[trophyIndex];
                                m_SetNextMatchToPlay = true;
                                a_Strip.m_PlayButtonTextLabel.text = "PLAY";
                                a_Strip.m_PlayButton.gameObject.SetActive(true);
                            }
                            break;
                        case CWorldTourTeam.EMatchStatus.WIN:
                            a_Strip.m_Results.text = m_CurrentFixture.m_lstOfTeam[teamIndex].m_MatchStatus.ToString();
                            a_Strip.m_Results.color = Color.green;
                            break;
                        case CWorldTourTeam.EMatchStatus.DRAW:
                            a_Strip.m_Results.text = "MATCH TIE";
                            a_Strip.m_Results.color = Color.yellow;
                            break;
                        case CWorldTourTeam.EMatchStatus.LOSE:
                            a_Strip.m_Results.text = m_CurrentFixture.m_lstOfTeam[teamIndex].m_MatchStatus.ToString();
                            a_Strip.m_Results.color = Color.red;
                            break;
                    }

                    // A completed fixture labels every strip's button REPLAY, including one that
                    // was labelled PLAY above.
                    if (m_CurrentFixture.m_bCompleted)
                    {
                        a_Strip.m_PlayButtonTextLabel.text = "REPLAY";
                        a_Strip.m_PlayButton.gameObject.SetActive(true);
                    }

                    int points = 0;
                    // Points per match are 2 for a win, 1 for a draw and 0 for a loss or no
                    // result. Example: a DRAW strip shows 1.
                    switch (m_CurrentFixture.m_lstOfTeam[teamIndex].m_MatchStatus)
                    {
                        case CWorldTourTeam.EMatchStatus.NotPlayed:
                            points = 0;
                            break;
                        case CWorldTourTeam.EMatchStatus.WIN:
                            points = 2;
                            break;
                        case CWorldTourTeam.EMatchStatus.DRAW:
                            points = 1;
                            break;
                        case CWorldTourTeam.EMatchStatus.LOSE:
                            points = 0;
                            break;
                    }
                    a_Strip.m_Points.text = points.ToString();
                    a_Strip.UpdateStipData(Matchid);
                    teamIndex++;
                }
                else
                {
                    DebugUtils.Log("team ID is not found : ", 0, DebugCategory.ALL);
                }
                // Stores the strip's position and binds its button to TrophyFixturesPlayClicked by
                // method name through NGUI's EventDelegate, passing that field as the int
                // argument, so the string must match the method name. Strips are new each time
                // loadFixtures runs, so each button receives a single delegate.
                a_Strip.m_WTFixtureStripButtonIndex = trophyIndex;
                EventDelegate del = new EventDelegate(this, "TrophyFixturesPlayClicked");
                del.parameters[0] = new EventDelegate.Parameter(a_Strip, "m_WTFixtureStripButtonIndex");
                a_Strip.m_PlayButton.onClick.Add(del);
                trophyIndex++;
            }
        }
    }

    public void TrophyFixturesPlayClicked(int a_WTFixtureStripButtonIndex)
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);

        // Stores the realtime since startup, as a string, in CGameSettings before play begins.
        CGameSettings.WorldTourStartTimimg = Time.realtimeSinceStartup.ToString();
        DebugUtils.Log("<color=red>*******<world_tour_time_spent>*********</color>" + CGameSettings.WorldTourStartTimimg, 0, DebugCategory.ALL);
    
        // When a next match was already chosen, the clicked strip's index is ignored; otherwise,
        // as with REPLAY on a completed fixture, the opponent comes from the strip's position.
        if (!m_SetNextMatchToPlay)
        {
            for (int i = 0; i < m_ListOfFixturesMatchesUI.Count; i++)
            {
                if(i== a_WTFixtureStripButtonIndex)
                if (m_CurrentFixture.m_lstOfTeam[i] != null)
                {
                    m_CurrentFixture.m_selectedOpponentTeam = m_CurrentFixture.m_lstOfTeam[i];
                }
            }
        }


        CWorldTour trophy = GameFSM.m_CurrentTourData.Tour;
        // With no ongoing season or fixture in the tour, the shown season and fixture become the
        // ongoing ones and play starts directly.
        if (trophy == null || trophy.OnGoingSeason == null || trophy.OnGoingSeason.OnGoingFixture == null) 
        {
            GameFSM.m_CurrentTourData.Tour.OnGoingSeason = m_CurrentSeason;
            GameFSM.m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture = m_CurrentFixture;
            GameFSM.WorldTourTrophyFixturePlay();
        }
        else
        {
            // Otherwise GameFSM is asked, with the ongoing season and fixture ids, whether another
            // fixture is in progress; if so, a confirmation popup opens instead of play starting.
            bool isCurrentlyPlayingMatch = GameFSM.IsCurrentlyPlayingOtherFixture(trophy.OnGoingSeason.m_iID, trophy.OnGoingSeason.OnGoingFixture.m_iID);
            if (isCurrentlyPlayingMatch)
            {
                // show popup
                CUIManager.Instance.AddPage(EUIPageId.GENERIC_POPUP, LooseProgressConfirmationOnPlayMatchClicked);
            }
            else
            {
                GameFSM.WorldTourTrophyFixturePlay();
            }
        }
        
    }

    /// <summary>
    /// Popup callback: fills the page with a confirmation message naming the fixture GameFSM
    /// reports as currently playing, or leaves the name out when there is none.
    /// </summary>
    void LooseProgressConfirmationOnPlayMatchClicked(CUIPage a_page)
    {
        CWorldTour trophy = GameFSM.m_CurrentTourData.Tour;
        string trophyName = string.Empty;
        CFixtures fixture = GameFSM.GetCurrentPlayingFixture();
        if (fixture != null)
        {
            trophyName = " " + fixture.m_strFixtureName;
        }
        (a_page as CGenericPopupPage).ShowPopUp("If you start this series, you will lose all progress in the" + trophyName + " trophy that you are currently playing. Are you sure?"
                    , CGenericPopupPage.eMessageType.Info, "Confirmation", CGenericPopupPage.EPopupId.Popup2, CGenericPopupPage.EPopupType.Other);

    }

    /// <summary>
    /// Notifies the registered listener, then records a_CountryID as the selected country and hands
    /// its season to GameFSM. The ongoing season id read just before is overwritten by a_CountryID,
    /// and if no season matches, the previous m_SelectedCountrySeason is passed on.
    /// </summary>
    public void SelectedCountryTour(int a_CountryID)
    {
        if (m_CountrySelectedAction != null)
        {
            m_CountrySelectedAction(a_CountryID); 
        }
        if (m_WorldTourData != null && m_WorldTourData.OnGoingSeason != null)
        {
            m_SelectedCountryID = m_WorldTourData.OnGoingSeason.m_iID;
        }
      
        GameFSM.setSelectedWorldTourCountryId(a_CountryID);
        m_SelectedCountryID = a_CountryID;
        foreach (CSeason it in m_WorldTourData.m_lstOfSeason)
        {
            if (it.m_iID == a_CountryID)
            {
                m_SelectedCountrySeason = it;
                break;
            }
        }
        GameFSM.WorldTourMainMapCountrySelected(m_SelectedCountrySeason);

    }

    /// <summary>
    /// Builds the popup once with one strip more than there are seasons. Strip 0 gets a fixed title
    /// with season 0's fixtures and the flag set, and strip i gets season i-1's name and fixtures.
    /// Example: 3 seasons give 4 strips. The popup is active while the grid is built and
    /// repositioned, then hidden again.
    /// </summary>
    private void LoadTrophyPopup()
    {
        m_MyTrophiesPopUp.SetActive(true);
        if (m_ListOfTrohpiesPerFixture.Count <= 0)
        {
            for (int i = 0; i < m_WorldTourData.m_lstOfSeason.Count + 1; i++)
            {
                m_ListOfTrohpiesPerFixture.Add(NGUITools.AddChild(m_GridForTrophyPopup.gameObject, m_GridElement).GetComponent<CWorldTourMyTrophiesStripController>());
                if (i == 0)
                {
                    m_ListOfTrohpiesPerFixture[i].LoadTrophies("ICC World Cup 2015", m_WorldTourData.m_lstOfSeason[i].m_lstOfFixtures, true);
                }
                else
                {
                    m_ListOfTrohpiesPerFixture[i].LoadTrophies(m_WorldTourData.m_lstOfSeason[i - 1].m_strSeasonName, m_WorldTourData.m_lstOfSeason[i - 1].m_lstOfFixtures, false);
                }
                m_ListOfTrohpiesPerFixture[i].m_AllTrophiesLoaded = true;
            }
        }
        m_GridForTrophyPopup.Reposition();
        m_MyTrophiesPopUp.SetActive(false);
    }

   

    public void OnBackButtonPressed()
    {
        GameFSM.OnWorldTourBackButtonClick();
    }

    public void OnTotalTrophiesIconClick()
    {
        m_MyTrophiesPopUp.SetActive(true);
    }

    public void OnCloseMyTrophiesClicked()
    {
        m_MyTrophiesPopUp.SetActive(false);
    }

    public void OpenProfilePage()
    {
        GameFSM.OpenProfilePageClicked();
    }
    /// <summary>
    /// Switches GameFSM to the store state opening on the gold page, then leaves through
    /// MainMenuCallBack.
    /// </summary>
    public void CoinAddButtonClicked()
    {

        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Gold);
        GameFSM.MainMenuCallBack();
    }

     /// <summary>
     /// Same path as CoinAddButtonClicked, but the store opens on the inventory page.
     /// </summary>
     public void InventoryAddButtonClicked()
    {

        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Inventory);
        GameFSM.MainMenuCallBack();
    }
}
