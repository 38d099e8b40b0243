/*
 * Runs a single-season World Cup bracket stored in WorldCupData.Tour.m_lstOfSeason[0], whose
 * fixture lists 0 to 3 the stage methods treat as group stage, qualifiers, semifinals and final.
 * After each user match, WorldCupSetMatchData first settles pending AI fixtures by weighted
 * chance. Then, keyed on m_UserNoOfMatchecsPlayed reaching 6, 7, 8 or 9, it builds the next stage
 * from the winners of the previous one, shows the lost or won popup when the user's team drops out
 * or the final is settled, and saves the data. A winner ID of -1 marks an unplayed fixture and, in
 * the group table, 0 marks a tie. The other methods cover the starter-pack page chain after login,
 * splitting an old save file in two, campaign timing, stadium downloads and small in-match
 * helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public partial class CGameFSM : CFSM
{
    //Helper Method to get the team details for world cup qulifier , semifinal and final points table
    private Dictionary<int, TeamDetails> GetTeamDetails(List<int> a_ListOfIDs)
    {
        // Keyed by team ID. A team gets an entry only if it appears in at least one group-stage
        // fixture, and entries are added in the order their IDs first match, which follows the
        // order of a_ListOfIDs.
        Dictionary<int, TeamDetails> pairs = new Dictionary<int, TeamDetails>();

       
            
            // Only fixture list 0 of the first season is read, so the table reflects group-stage
            // results alone.
            CFixtures fix = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0];

          
            // Each ID is tested against every fixture, so a team's row gains one step per fixture
            // it plays in. Example: wins in two fixtures and a tie in a third give 3 matches, 2
            // won, 1 draw and 5 points.
            for (int i = 0; i < a_ListOfIDs.Count; i++)
            {
                 for (int j = 0; j < fix.m_lstOfTeam.Count; j++)
                {
                    if (a_ListOfIDs[i] == fix.m_lstOfTeam[j].m_team1ID || a_ListOfIDs[i] == fix.m_lstOfTeam[j].m_team2ID)
                    {
                        TeamDetails td;

                        td = new TeamDetails();

                        // The first fixture found for a team creates its row in the else branch;
                        // later fixtures update the stored row and write it back.
                        if (pairs.ContainsKey(a_ListOfIDs[i]))
                        {
                            td = pairs[a_ListOfIDs[i]];
                            td.m_TeamName = Instance.TeamData.GetTeamByID(a_ListOfIDs[i]).m_strTeamName;

                            // A winner ID other than -1 and 0 means the fixture was decided: a win
                            // adds 2 points, a loss adds none.
                            if (fix.m_lstOfTeam[j].m_winningTeamID != -1 && fix.m_lstOfTeam[j].m_winningTeamID != 0)
                            {
                                td.m_TotalMatches++;

                                if (a_ListOfIDs[i] == fix.m_lstOfTeam[j].m_winningTeamID)
                                {
                                    td.m_TotalWon++;

                                    td.m_TotalPoints += 2;
                                }
                                else
                                {
                                    td.m_TotalLost++;
                                }

                                pairs[a_ListOfIDs[i]] = td;
                            }
                            else if (fix.m_lstOfTeam[j].m_winningTeamID == 0) //In Case Of Tie
                            {
                                // A winner ID of 0 is a tie worth 1 point to each side; a -1
                                // fixture falls through both branches without writing the row
                                // back.
                                td.m_TotalMatches = td.m_TotalMatches + 1;

                                td.m_TotalDraw++;

                                td.m_TotalPoints += 1;

                                pairs[a_ListOfIDs[i]] = td;
                            }
                        }
                        else
                        {
                            td.m_TeamName = Instance.TeamData.GetTeamByID(a_ListOfIDs[i]).m_strTeamName;

                            if (fix.m_lstOfTeam[j].m_winningTeamID != -1 && fix.m_lstOfTeam[j].m_winningTeamID != 0)
                            {
                                td.m_TotalMatches++;

                                if (a_ListOfIDs[i] == fix.m_lstOfTeam[j].m_winningTeamID)
                                {
                                    td.m_TotalWon++;

                                    td.m_TotalPoints += 2;
                                }
                                else
                                {
                                    td.m_TotalLost++;
                                }
                            }
                            else if (fix.m_lstOfTeam[j].m_winningTeamID == 0)
                            {
                                td.m_TotalMatches++;

                                td.m_TotalDraw++;

                                td.m_TotalPoints += 1;
                            }
                            else//not played a match yet
                            {
                                // Reached only when m_winningTeamID is -1, so the team is added
                                // with zero matches and zero points until a result exists.
                                td.m_TotalMatches = 0;

                                if (a_ListOfIDs[i] == fix.m_lstOfTeam[j].m_winningTeamID) 
                                {
                                    td.m_TotalWon = 0;

                                    td.m_TotalPoints = 0;
                                }
                                else
                                {
                                    td.m_TotalLost = 0;
                                }
                                
                            }

                            // Add cannot meet an existing key here because this branch runs only
                            // when ContainsKey was false.
                            pairs.Add(a_ListOfIDs[i], td);

                        }
                    }
                }
            }
        
        

        return pairs;
    }

    //Sorts in deceasing order on the basis of team total points
    private void SortInDescending(ref Dictionary<int, TeamDetails> aDictionary)
    {
        // ref is needed because the method replaces the caller's dictionary with a newly built one
        // instead of reordering it in place.
        List<KeyValuePair<int, TeamDetails>> list = aDictionary.ToList();

        // Sorts ascending by points and then reverses, giving highest points first. List.Sort is
        // not stable, so teams on equal points can come out in either order.
        list.Sort((firstPair, secondPair) =>
        {
            TeamDetails td = firstPair.Value;

            return td.m_TotalPoints.CompareTo(secondPair.Value.m_TotalPoints);
        }
                );
        list.Reverse();

        // The dictionary is rebuilt in ranked order; callers read ranks through ElementAt, so they
        // rely on its enumeration order matching the order it was filled.
        aDictionary = list.ToDictionary(item => item.Key, item => item.Value);
    }

    //To be called when the user has played 6 matches
    public void WorldCupFillQualifiersFromGroupResults()
    {
        // Does nothing unless exactly 6 user matches are done, even when called directly.
        if(this.m_UserNoOfMatchecsPlayed == 6)
        { 
            CFixtures cfixGroupStage = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0];

            CFixtures cfixQualifiers = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1];

             //Qualifiers Should be divided 


            List<int> odd = new List<int>();
            // The 14 team IDs are split into two fixed pools of 7; each pool gets its own points
            // table and its top four go through.
            List<int> even = new List<int>();

            // 4 5 6 7 3 12 14 <--ODD

            odd.Add(4);
            odd.Add(5);
            odd.Add(6);
            odd.Add(7);
            odd.Add(3);
            odd.Add(12);
            odd.Add(14);


            even.Add(10);
            even.Add(1);
            even.Add(2);
            even.Add(11);
            even.Add(8);
            even.Add(9);
            even.Add(13);

            Dictionary<int, TeamDetails> oddDict = new Dictionary<int, TeamDetails>();

            // GetTeamDetails replaces the empty dictionary created on the line before.
            oddDict = GetTeamDetails(odd);

            SortInDescending(ref oddDict); //Sort in decreasing order of Points, in the hash table

            Dictionary<int, TeamDetails> evenDict = new Dictionary<int, TeamDetails>();

            evenDict = GetTeamDetails(even);

            SortInDescending(ref evenDict); //Sort in decreasing order of Points, in the hash table







            bool userWon = false;

            // Checks ranks 1 to 4 of both pools for the user's team; ElementAt throws if a pool
            // has fewer than four teams with group fixtures.
            for (int i = 0; i <= 3; i++)
            {
                if (oddDict.ElementAt(i).Key == UserTeamID)
                {
                    userWon = true;
                    break;
                }
                else if (evenDict.ElementAt(i).Key == UserTeamID)
                {
                    userWon = true;
                    break;
                }
            }

            // Outside both top fours: the World Cup ends with the lost flag and popup, and the
            // qualifier fixtures are left as they were.
            if (!userWon)
            {
                m_WorldCupLost = true;
                WorldCupLostPopup();
            }
            else
            {
                // Pairings cross the pools, top against bottom: odd ranks 1, 2, 3, 4 meet even
                // ranks 4, 3, 2, 1. Example: if evenDict ranks 10, 1, 2, 11, the top odd team
                // plays 11 and the fourth odd team plays 10.
                cfixQualifiers.m_lstOfTeam[0].m_team1ID = oddDict.ElementAt(0).Key;
                cfixQualifiers.m_lstOfTeam[0].m_team2ID = evenDict.ElementAt(3).Key; 


                cfixQualifiers.m_lstOfTeam[1].m_team1ID = oddDict.ElementAt(1).Key;
                cfixQualifiers.m_lstOfTeam[1].m_team2ID = evenDict.ElementAt(2).Key; 
                 

                cfixQualifiers.m_lstOfTeam[2].m_team1ID = oddDict.ElementAt(2).Key; 
                cfixQualifiers.m_lstOfTeam[2].m_team2ID = evenDict.ElementAt(1).Key;


                cfixQualifiers.m_lstOfTeam[3].m_team1ID = oddDict.ElementAt(3).Key; 
                cfixQualifiers.m_lstOfTeam[3].m_team2ID = evenDict.ElementAt(0).Key; 
            }
        }

    }

    //To be called when the user has played 7 matches
    //Note that this should only be called when the user was placed in either the odd or even category
    public void WorldCupFillSemifinalsFromQualifierResults()
    {
        // Runs only after exactly 7 user matches and reads qualifier winners, which the user's own
        // match and WorldCupSetAIMatchResults must already have set.
        if(this.m_UserNoOfMatchecsPlayed == 7)
        { 
            CFixtures cfixQualifier = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1];
            CFixtures cfixSemifinals = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2];

            // Winners of qualifiers 0 and 1 meet in semifinal 0, winners of 2 and 3 in semifinal
            // 1; winner IDs reset to -1 so both semifinals count as unplayed.
            cfixSemifinals.m_lstOfTeam[0].m_team1ID = cfixQualifier.m_lstOfTeam[0].m_winningTeamID;
            cfixSemifinals.m_lstOfTeam[0].m_team2ID = cfixQualifier.m_lstOfTeam[1].m_winningTeamID;
            cfixSemifinals.m_lstOfTeam[0].m_winningTeamID = -1;

            cfixSemifinals.m_lstOfTeam[1].m_team1ID = cfixQualifier.m_lstOfTeam[2].m_winningTeamID;
            cfixSemifinals.m_lstOfTeam[1].m_team2ID = cfixQualifier.m_lstOfTeam[3].m_winningTeamID;
            cfixSemifinals.m_lstOfTeam[1].m_winningTeamID = -1;
        
        
            bool userWon = false;

            // The user stays in only if WorldCup_PlayerTeamID sits on either side of either
            // semifinal.
            foreach(var team in cfixSemifinals.m_lstOfTeam)
            {
                if(team.m_team1ID == Instance.WorldCup_PlayerTeamID)
                {
                    userWon = true;
                }
                else if(team.m_team2ID == Instance.WorldCup_PlayerTeamID)
                {
                    userWon = true;
                }
            }

            if(!userWon)
            {
                m_WorldCupLost = true;
                WorldCupLostPopup();
                return;
            }
        }

    }

    //To be called when the user has played 8 matches
    //Note that this should only be called when the user was placed in either the odd or even category
    public void WorldCupFillFinalsFromSemifinalResults()
    {
        // Same scheme one stage on: the two semifinal winners form the single final, reset to
        // unplayed.
        if(this.m_UserNoOfMatchecsPlayed == 8)
        { 
            CFixtures cfixSemifinals = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2];
            CFixtures cfixFinals = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[3];

            cfixFinals.m_lstOfTeam[0].m_team1ID = cfixSemifinals.m_lstOfTeam[0].m_winningTeamID;
            cfixFinals.m_lstOfTeam[0].m_team2ID = cfixSemifinals.m_lstOfTeam[1].m_winningTeamID;
            cfixFinals.m_lstOfTeam[0].m_winningTeamID = -1;

            //Game Should end here if the user did not win this case


            if(cfixFinals.m_lstOfTeam[0].m_team1ID != Instance.WorldCup_PlayerTeamID && cfixFinals.m_lstOfTeam[0].m_team2ID != Instance.WorldCup_PlayerTeamID)
            {
                // Neither finalist is the player's team, so the lost flag is set and the popup
                // shown.
                m_WorldCupLost = true;
                WorldCupLostPopup();
                return;
            }
        }

    }


    //Just to check whether the user won the World Cup or not
    public void WorldCupUserFinalResult()
    {
        // Unlike the stage fills, this has no match-count check; it reads the final's winner as it
        // stands, so a final still at -1 counts as a loss.
        CFixtures cfixFinals = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[3];


        if (cfixFinals.m_lstOfTeam[0].m_winningTeamID != UserTeamID)
        {
            m_WorldCupLost = true;
            WorldCupLostPopup();
        }
        else
        {
            m_WorldCupWon = true;
            WorldCupWinPopup();
        }

    }
    //WorldCup win and lose popup*********************************
    void GenerateWorldCupWinPopup(CUIPage a_Page)
    {
        (a_Page as CGenericPopupPage).ShowPopUp("You Won The WorldCup",CGenericPopupPage.eMessageType.Info,"WON",CGenericPopupPage.EPopupId.Popup2,CGenericPopupPage.EPopupType.Other);
        (a_Page as CGenericPopupPage).m_CancleButton.SetActive(false);
    }

    /// <summary>
    /// CUIManager creates the generic popup page and hands it to GenerateWorldCupWinPopup, which
    /// sets the won text and hides the cancel button.
    /// </summary>
    public void WorldCupWinPopup()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, GenerateWorldCupWinPopup);
    }

    void GenerateWorldCupLosePopup(CUIPage a_Page)
    {
        (a_Page as CGenericPopupPage).ShowPopUp("You Lost The World Cup", CGenericPopupPage.eMessageType.Info,"LOST",CGenericPopupPage.EPopupId.Popup3,CGenericPopupPage.EPopupType.Other);
        (a_Page as CGenericPopupPage).m_CancleButton.SetActive(false);
    }
    /// <summary>
    /// Same flow as the win popup, with GenerateWorldCupLosePopup supplying the lost text and a
    /// different popup ID.
    /// </summary>
    public void WorldCupLostPopup()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, GenerateWorldCupLosePopup);
    }
    //Sets null qualifiers, semifinals, and finals

    public void SetInitialQulifiersSemifinalsAndFinalsData()
    {
        // Group-stage fixtures keep their team pairs and lose only their results.
        foreach(var team in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam)
        {
            team.m_winningTeamID = -1;
        }

        // Local names are offset from the stage order the fill methods use: this holds list 1,
        // which they treat as the qualifiers, and the next two hold lists 2 and 3. All three lists
        // get their team and winner IDs wiped to -1 below.
        CFixtures cfixGroupStage = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1];

        CFixtures cfixQualifiers = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2];

        CFixtures cfixSemifinals = Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[3];

        foreach (var team in cfixQualifiers.m_lstOfTeam)
        {
            team.m_team1ID = -1;
            team.m_team2ID = -1;
            team.m_winningTeamID = -1;
        }

        foreach (var team in cfixSemifinals.m_lstOfTeam)
        {
            team.m_team1ID = -1;
            team.m_team2ID = -1;
            team.m_winningTeamID = -1;
        }


        foreach (var team in cfixGroupStage.m_lstOfTeam)
        {
            team.m_team1ID = -1;
            team.m_team2ID = -1;
            team.m_winningTeamID = -1;
        }

    }

    //To be called after the user plays the matches
    public void WorldCupSetMatchData()
    {
        

        // AI results go first because each fill step below reads the winners of the stage just
        // finished.
        WorldCupSetAIMatchResults();


        // Only one of these branches matches a given count, and each called method repeats the
        // same count check.
        if (this.m_UserNoOfMatchecsPlayed == 6)
        {
            WorldCupFillQualifiersFromGroupResults();
        }

        if (this.m_UserNoOfMatchecsPlayed == 7)
        {
            WorldCupFillSemifinalsFromQualifierResults();
        }

        if (this.m_UserNoOfMatchecsPlayed == 8)
        {
            WorldCupFillFinalsFromSemifinalResults();
        }

        if(this.m_UserNoOfMatchecsPlayed == 9)
        {
            WorldCupUserFinalResult();
        }

        // save WorldCup Data  all
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC,true);
    }

 
    //To be called after the user has played each match, so that AI results are always updated 

    public void WorldCupSetAIMatchResults()
    {
        // The group stage covers counts up to 6; counts of 9 or more match no branch and settle
        // nothing.
        if (this.m_UserNoOfMatchecsPlayed <= 6)
        {
            foreach (var game in Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam)
            {
                // Fixtures are walked in order and the loop stops at the user's first unplayed
                // one, so only AI fixtures listed before the user's next match get results.
                if ((game.m_team1ID == this.UserTeamID || game.m_team2ID == this.UserTeamID) && (game.m_winningTeamID == -1))
                {
                    break;
                }
                // Fixtures with an empty side are logged and skipped.
                if(game.m_team1ID == -1 || game.m_team2ID == -1)
                {
                    DebugUtils.Log("Either of the team is NONE ", DebugUtils.DebugLevel.INFO, DebugCategory.ALL);
                    continue;
                }

                if (game.m_winningTeamID == -1)
                {
                    int w1 = game.m_WinningWeightTeam1;
                    int w2 = game.m_WinningWeightTeam2;

                    // Unity's integer Range excludes the maximum, so x lies in 0 to w1+w2-1 and
                    // team 1 wins on w1+1 of those values. Example: w1=3, w2=2 gives x in 0 to 4;
                    // 0 to 3 pick team 1 and 4 picks team 2.
                    int x = UnityEngine.Random.Range(0, w1 + w2);

                    if (x >= 0 && x <= w1)
                    {
                        game.m_winningTeamID = game.m_team1ID;
                    }
                    else
                    {
                        game.m_winningTeamID = game.m_team2ID;
                    }


                }

            }
        }

        else if (this.m_UserNoOfMatchecsPlayed == 7)
        {
            foreach (var game in Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1].m_lstOfTeam)
            {
                // In knockout stages the user's unplayed match is skipped rather than ending the
                // loop, so every other fixture in the stage is settled.
                if ((game.m_team1ID == this.UserTeamID || game.m_team2ID == this.UserTeamID) && (game.m_winningTeamID == -1))
                {
                    continue;
                }
                if(game.m_team1ID == -1 || game.m_team2ID == -1)
                {
                    DebugUtils.Log("Either of the team is NONE ", DebugUtils.DebugLevel.INFO, DebugCategory.ALL);
                    continue;
                }

                if (game.m_winningTeamID == -1)
                {
                    int w1 = game.m_WinningWeightTeam1;
                    int w2 = game.m_WinningWeightTeam2;

                    int x = UnityEngine.Random.Range(0, w1 + w2);

                    if (x >= 0 && x <= w1)
                    {
                        game.m_winningTeamID = game.m_team1ID;
                    }
                    else
                    {
                        game.m_winningTeamID = game.m_team2ID;
                    }


                }

            }
        }
        else if (this.m_UserNoOfMatchecsPlayed == 8)
        {
            // Semifinal AI fixtures at count 8; this method does not touch fixture list 3, the
            // final.
            foreach (var game in Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2].m_lstOfTeam)
            {
                if ((game.m_team1ID == this.UserTeamID || game.m_team2ID == this.UserTeamID) && (game.m_winningTeamID == -1))
                {
                    continue;
                }
                if(game.m_team1ID == -1 || game.m_team2ID == -1)
                {
                    DebugUtils.Log("Either of the team is NONE ", DebugUtils.DebugLevel.INFO, DebugCategory.ALL);
                    continue;
                }

                if (game.m_winningTeamID == -1)
                {
                    int w1 = game.m_WinningWeightTeam1;
                    int w2 = game.m_WinningWeightTeam2;

                    int x = UnityEngine.Random.Range(0, w1 + w2);

                    if (x >= 0 && x <= w1)
                    {
                        game.m_winningTeamID = game.m_team1ID;
                    }
                    else
                    {
                        game.m_winningTeamID = game.m_team2ID;
                    }


                }

            }
        }

    }

    /// <summary>
    /// Forwards to the running control page only when the UI manager exists and GetPageByEnum
    /// returns the page; otherwise the call does nothing.
    /// </summary>
    public void ConsecutiveRunHUD(bool a_StrikerEnd)
    {
        if(null != GameUIManager)
        {
            CRunningControlPage page = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage;
            if (null != page)
            {
                page.ConsecutiveRun(a_StrikerEnd);
            }
        }
    }

    public void GoTOLogInState()
    {
        // Login is not entered while the outer state is gameplay; from any other state it
        // transitions with false as the second argument.
        if (CurrentState.m_stateEvent != CGameState.StateEvents.GAMEPLAY_STATE)
            TransitionTo(CGameState.StateEvents.LOGIN_STATE,false);
    }
 
    /// <summary>
    /// Each entry is a season's m_iID, added once for every unlocked International fixture in that
    /// season, so a season can appear more than once. The list is empty when WorldTourData is null.
    /// </summary>
    public List<int> GetListOfInternationalTeamsUnlock()
    {
        List<int> ListOfTeamsForDLC = new List<int>();
        if (WorldTourData != null)
        {
            foreach(CSeason eachSeason in WorldTourData.Tour.m_lstOfSeason)
            {
                if(eachSeason != null)
                {
                    foreach(CFixtures eachFixture in eachSeason.m_lstOfFixtures)
                    {
                        if(eachFixture != null && eachFixture.m_FixtureStatus == CFixtures.EFixtureStatus.International)
                        {
                            if(eachFixture.m_bLock == false)
                            {
                                ListOfTeamsForDLC.Add(eachSeason.m_iID);
                            }
                        }
                    }
                }
            }
        }

        return ListOfTeamsForDLC;
    }

    void ChangeUITextBasedOnPlatform(GameObject a_UIObject)
    {
        // Only PC builds swap keys; GetComponentsInChildren with true also returns components on
        // inactive children.
        if (a_UIObject != null && CDebugSettings.Instance.RunningForPCBuild)
        {
            UILocalize[] localizedList = a_UIObject.GetComponentsInChildren<UILocalize>(true);
            
            foreach (UILocalize eachData in localizedList)
            {
                // A key is swapped to its _PC variant only when localization has one, so other
                // labels keep their text. Example: key Play becomes Play_PC if that entry exists.
                string newKey = eachData.key + "_PC";
                if(Localization.Exists(newKey))
                {
                    eachData.key = newKey;
                }
            }

        }
    }

    public void CheckScreenResolution(CUIPage a_Page)
    {
    }

    public void CheckForConsecutiveOrCompleteRun(bool a_bIsStriker)
    {
        ModuleHandler.BatsmanModuleHandler.CheckForConsecutiveOrCompleteRun(a_bIsStriker);
    }
    
    public int GetUpdatedBatsmanHitFrameNumber()
    {   
        if (CGameSettings.IsPlayerBatting)
        {
            // When the player is batting and any of the three batting tutorial steps is complete,
            // the hit frame is read one frame later; otherwise the shot data's frame is used as it
            // is.
            if (Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete) ||
                Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
                Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete) )
            {
                return GetStriker().m_currentShotData.m_HitFrameNumber+1;
            }
        }
            
        return GetStriker().m_currentShotData.m_HitFrameNumber;
    }

    public void OnRegisterOK()
    {
        // Closes the three login-related pages before starting the starter-pack chain: tap page,
        // OnTapPageCreated, TapToOpenClicked, OnOpenCreated and OpenClicked, ending at the main
        // menu.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CREATE_ACCOUNT_PAGE);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.LOGIN_PAGE);

        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_STARTER_PACK_TAP, OnTapPageCreated);
    }

    public void OnGuestLoginOKOrCrossClick()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS);

        // The starter pack is offered here only while the profile says the first cards have not
        // been granted.
        if (CUserProfileRC.Instance.RCProfileData.FTUECardsGranted == false)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_STARTER_PACK_TAP, OnTapPageCreated);
        }
    }
    
    private void OnTapPageCreated(CUIPage page)
    {
        ((CFTUEStarterPackTap)page).SetListener(TapToOpenClicked);
    }

    private void TapToOpenClicked()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1f, 1f);
        // Cards are granted on the tap, before the open page is created.
        Instance.GrantFirst11Cards();

        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_STARTER_PACK_OPEN, OnOpenCreated);
    }
    
    private void OnOpenCreated(CUIPage page)
    {
        ((CFTUEStarterPackOpen)page).SetListener(OpenClicked);
        // The tap page is removed only after the open page has been created and given its
        // listener.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_STARTER_PACK_TAP);
    }

    private void OpenClicked()
    {
        // Moves to the main menu first, then removes the open page.
        ChangeStateToMainMenu();
        
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_STARTER_PACK_OPEN);
    }
    
    public void OnGameQuit()
    {
        Application.Quit();
    }

    public List<CReturnReward> getWorldcupWinRewards()
    {
        List<CReturnReward> reward = new List<CReturnReward>();
        // Both the SERIES and WIN rewards for the World Cup at Level4 are requested; any with type
        // None is dropped, so the list holds zero, one or two rewards.
        CReturnReward tempreward = Instance.m_RewardValues.GetReward(CIGTeam.ETeamLevelDifficulty.Level4, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.SERIES);
        if (tempreward.m_type != CRewardValues.ERewardType.None)
            reward.Add(tempreward);
        tempreward = Instance.m_RewardValues.GetReward(CIGTeam.ETeamLevelDifficulty.Level4, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.WIN);
        if (tempreward.m_type != CRewardValues.ERewardType.None)
            reward.Add(tempreward);
        return reward;
    }
    
    public bool IsGuest
    {
        get { return m_IsGuest; }
        set { m_IsGuest = value; }
    }

    public void SplitDataFileWithRespectToNewFlow(string a_OldFilePath)
    {
        DebugUtils.Log("SplitDataFileWithRespectToNewFlow Called...!!!");
        // Reads the whole old save as JSON and routes each top-level key into one of two new
        // dictionaries. Values are cast to string, and Add throws if a key appears twice.
        string fileContent = File.ReadAllText(a_OldFilePath);
        JSON jsonUserData = new JSON(fileContent);
    
        Dictionary<string, string> dictFileData = new Dictionary<string, string>();
        Dictionary<string, string> dictProfileData = new Dictionary<string, string>();
    
        for (int index = 0; index < jsonUserData.CountofObjectArray; index++)
        {
            string jsonKey = jsonUserData.GetJsonObjectAtIndex(index).Key;
            switch (jsonKey)
            {
                // uid is the only key written to both outputs.
                case "uid":
                {
                    dictFileData.Add(jsonKey, (string)jsonUserData.GetJsonObjectAtIndex(index).Value);
                    dictProfileData.Add(jsonKey, (string)jsonUserData.GetJsonObjectAtIndex(index).Value);
                }
                    break;
                // These keys go only to the UserData file.
                case "inv":
                case "pro1":
                case "pendingGiftCard":
                    dictFileData.Add(jsonKey, (string)jsonUserData.GetJsonObjectAtIndex(index).Value);
                    break;
                // Profile, season, fixture, achievement and World Cup stage keys go only to the
                // UserProfileProCricket file.
                case "pro2":
                case "storage2":
                case "dob2":
                case "season":
                case "fixture":
                case "fixtureTeam":
                case "ach2":
                case "WorldCup_UserInfo":
                case "WorldCup_GroupStage":
                case "WorldCup_QualifierStage":
                case "WorldCup_SemifinalStage":
                case "WorldCup_FinalStage":
                    dictProfileData.Add(jsonKey, (string)jsonUserData.GetJsonObjectAtIndex(index).Value);
                    break;
                // fbId is dropped; keys not listed in the switch are dropped as well, since there
                // is no default case.
                case "fbId":
                    break;
            }
        }
        
        if (dictProfileData != null)
        {
            string destinationPath = Application.persistentDataPath + "/UserProfileProCricket";

            string newJsonData = CUtilities.DictionaryToJson(dictProfileData);
            // File.Create makes or truncates the file and is closed at once; WriteAllText then
            // writes the full JSON. Both files are written even when their dictionary is empty.
            using (FileStream fs = File.Create(destinationPath))
            {
                fs.Close();
                File.WriteAllText(destinationPath, newJsonData);
            }
        }

        if (dictFileData != null)
        {
            string destinationPath = Application.persistentDataPath + "/UserData";

            string newJsonData = CUtilities.DictionaryToJson(dictFileData);
            using (FileStream fs = File.Create(destinationPath))
            {
                fs.Close();
                File.WriteAllText(destinationPath, newJsonData);
                // Both local update markers for the current user name are set to 0 after the
                // split.
                PlayerPrefs.SetString("UpdatedOnUserDataLocal_" + Singleton<UserManager>.Instance.UserName, "0");
                PlayerPrefs.SetString("UpdatedOnGameDataLocal_" + Singleton<UserManager>.Instance.UserName, "0");
            }
        }
    }

    /// <summary>
    /// Event handler whose arguments are not read; regaining the network recreates the Shephertz
    /// managers.
    /// </summary>
    private void OnNetowrkGained(System.Object[] a_arrObjs)
    {
        ReinstantiateAllShephertzManager();
    }

    #region Campaign Timer Methods

    public void InitialiseTimerForCampaign()
    {
        if (m_PromoValue != null)
        {
            // NoCurrentDateDefault makes a time-only string take the date 1/1/0001 instead of
            // today. On failure TryParseExact leaves endTime at DateTime.MinValue and the bad
            // value is logged.
            bool valueParsed = DateTime.TryParseExact(m_PromoValue.m_endTime
                , format_date_time, null, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out endTime);
            if (!valueParsed)
            {
                DebugUtils.Log("Campaign End Time is not valid for parsing -> " + m_PromoValue.m_endTime);
            }
        }
    }

    public string UpdateCampaignTimer()
    {
        if (CGameFSM.Instance.m_PromoValue != null)
        {
            // Relies on InitialiseTimerForCampaign having set endTime first; with no promo an
            // empty string is returned.
            return CGameTimer.Instance.GetTimeLeftForPromo(endTime);
        }
        else
        {
            return string.Empty;
        }
    }

    #endregion

    //Called From DataLoadingState - Fist Screen Which has Hint text

    public void HideHintText()
    {
        // Hides only the loading text; the page itself stays, and nothing happens when the page is
        // absent.
        CUIPage loadingPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.GameLoading);

        if (null != loadingPage)
        {
            (loadingPage as CLoadingPage).m_LoadingText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Continues the versus screen with call for each time even if the popup is visible
    /// </summary>
    public void OnContinueVersusScreen()
    {
        TransitionTo(CGameState.StateEvents.TOSS_STATE, false);
    }

    public IEnumerator downloadStadium()
    {
        // Both stadium bundles are requested from streaming assets under platform-suffixed names
        // with their stored versions.
        MBSingleton<UploadManager>.Instance.DownloadAssetBundleFromStreamingAsset(CGameSettings.AppendPlatform("Stadium01"), Singleton<AssetBundleManager>.Instance.stadium01version);
        MBSingleton<UploadManager>.Instance.DownloadAssetBundleFromStreamingAsset(CGameSettings.AppendPlatform("Stadium02"), Singleton<AssetBundleManager>.Instance.stadium02version);

        // Yields once per frame until the upload manager sets isStadiumDownloaded; there is no
        // timeout, so the coroutine waits as long as the flag stays false.
        while (!MBSingleton<UploadManager>.Instance.isStadiumDownloaded) {
            yield return null;
        }
    }
    
    internal void KeepBowlerAwayFromUmpire()
    {
        // Places the bowler at a fixed point, x -0.5 and z -16, on the ground plane.
        ModuleHandler.BowlingModuleHandler.Bowler.BowlerPosition = new Vector3(-0.5f, 0.0f, -16.0f);
    }

    internal void ResetIsUserInGameBool()
    {
        CGameSettings.IsUserInGame = false;
    }

    internal void DestroyGameRelatedAssets()
    {
        // Destroys the stadium object found by name, if present, then unloads the game scene.
        GameObject go = GameObject.Find("stadium_opti_00");
        if (go != null)
        {
            GameObject.Destroy(go);
        }
        MBSingleton<CSceneLoadingHandler>.Instance.UnloadScene(CGameSettings.EGameScenes.GameScene_00);
    }

    public void addWdsPoints(int points)
    {
        wdsTotalPoints += points;
    }

    void OnApplicationFocus(bool hasFocus)
    {
    }

    public void OnApplicationPause(bool focusStatus)
    {
        CInGameState currentInnerState = CInGameFSM.InGameFSM.GetCurrentState();
        // The argument is not read, so the same test runs on pause and on resume: the pause
        // handler is called only in the gameplay state, outside BattingEntryState, and while
        // isBowlerbowlling is false.
        if (this.CurrentState.m_stateEvent == CGameState.StateEvents.GAMEPLAY_STATE && currentInnerState.m_stateEvent != CInGameState.StateEvents.BattingEntryState && isBowlerbowlling==false)
        {
            OnPauseButtonClicked();
        }
    }

    public void ResetCommentryVar(){
        // Resets all four team milestone commentary flags so the next innings can trigger them
        // again.
        teamhalfcentury = false;
        teamcentury = false;
        teamdoublecentury = false;
        teamtripelcentury = false;
    }

    public void publishlist(){
        // Appends 1 to 6 without clearing, so any value left in randomlist stays.
        for (int i = 1; i <= 6; i++) {
            randomlist.Add(i);
        }
    }
    
    public int RandomValue()
    { if (randomlist.Count <= 1) { publishlist(); }
        // Range excludes Count, so x runs from 1 to Count-1. Example: with a fresh list of 1 to 6,
        // x is 1 to 5 and the call returns and removes one of 2 to 6.
        int x = UnityEngine.Random.Range(1, randomlist.Count);
        int value = randomlist[x];
        randomlist.RemoveAt(x);
        return value;
    }
}
