/*
 * Declares the game mode, error popup and physics layer enums and a team statistics struct for
 * CGameFSM, and turns a commentary event type into an in-game sound. PlayCommentary handles most
 * events by drawing a number and mapping each number to one numbered clip, which it passes to
 * PlayIngameEventSounds. Some events always play one fixed clip, and some play nothing. Run and
 * boundary events draw their number from RandomValue. The other events use
 * UnityEngine.Random.Range, so which clip plays depends only on that draw and not on any match
 * state.
 */
using UnityEngine;
using System;

public partial class CGameFSM : CFSM
{
    /// <summary>
    /// Static, so one value is shared across the whole game and is true until some code assigns it.
    /// </summary>
    public static bool skipStadiumdownload = true;

    public enum EGameMode
    {
        None,
        QuickMatch,
        CareerMode,
        Multiplayer,		                        //! Multiplayer cricket battle component.	
        Test,                                       //! Game in test mode    
        Store,                                      //! Game in store mode
        CardDeckManagement,                         //! Game in Card/Deck Management
        DailyObjective,                             //! Game in Daily Objective
        WorldTour,
        ManageTeam,
        Nets,
        NetworkLoading,
        WorldCup,
        HowToPlay,
        OnlyBatting
    };

    public enum ErrorPopupType
    {
        LostInternetConnectivity,
        InvalidData
    }

    /// <summary>
    /// These values are layer indices and must match the layers set up in the project. Index 8 is
    /// the first one Unity leaves for user layers. For example, 1 &lt;&lt; (int)eLayers.Ball gives
    /// the mask bit for layer 9.
    /// </summary>
    public enum eLayers
    {
        Ground = 8,
        Ball = 9,
        layer_2D = 10,
        Bat = 11,
        Character = 12,
        FielderHand = 13,
        Player = 14,
        Stumps = 15,
        Batsman= 16,
        Bowler= 17
    };

    /// <summary>
    /// Plain value type holding a team's name, its match, win, loss and draw counts, and its
    /// points. Because it is a struct, copies do not share changes.
    /// </summary>
    private struct TeamDetails
    {
        public string m_TeamName;	
            public int m_TotalMatches;
            public int m_TotalWon;
            public int m_TotalLost;
            public int m_TotalPoints;
            public int m_TotalDraw;  
    }

    /// <summary>
    /// Maps one commentary event to one SoundType and hands it to PlayIngameEventSounds. Every
    /// branch makes at most one call, so an event never plays two clips. A case whose draw matches
    /// no label, and any event type not listed, plays nothing and returns quietly.
    /// </summary>
    public void PlayCommentary(CGameSoundManager.CommentaryType type)
    {
        switch (type)
        {
            // No sound for this event. It ends at its break just as the default case would.
            case CGameSoundManager.CommentaryType.batsmenentry:
                break;

            case CGameSoundManager.CommentaryType.bowled:
                // The integer draw from Random.Range picks the clip by number. For example, a draw
                // of 3 plays Commentary_bowled_3.
                switch (UnityEngine.Random.Range(1, 6))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_bowled_1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_bowled_2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_bowled_3);
                        break;
                    case 4:
                        PlayIngameEventSounds(SoundType.Commentary_bowled_4);
                        break;
                    case 5:
                        PlayIngameEventSounds(SoundType.Commentary_bowled_5);
                        break;
                    case 6:
                        PlayIngameEventSounds(SoundType.Commentary_bowled_6);
                        break;
                }
                break;

            case CGameSoundManager.CommentaryType.byerun:
                // Draws a number and plays the byes clip with that number. A draw matching neither
                // label plays nothing.
                switch (UnityEngine.Random.Range(1, 2))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_byes_1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_byes_2);
                        break;
                }

                break;

            case CGameSoundManager.CommentaryType.caught:
                switch (UnityEngine.Random.Range(1, 6))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_caught_1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_caught_2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_caught_3);
                        break;
                    case 4:
                        PlayIngameEventSounds(SoundType.Commentary_caught_4);
                        break;
                    case 5:
                        PlayIngameEventSounds(SoundType.Commentary_caught_5);
                        break;
                    case 6:
                        PlayIngameEventSounds(SoundType.Commentary_caught_6);
                        break;
                }
                break;

            case CGameSoundManager.CommentaryType.century:
                // Both labels play Commentary_century_1, so the draw does not change what is
                // heard.
                switch (UnityEngine.Random.Range(1, 2))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_century_1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_century_1);
                        break;

                }
                break;

            case CGameSoundManager.CommentaryType.dotball:
                break;

            case CGameSoundManager.CommentaryType.doublecentury:
                // Maps the draw to one of the numbered double-century clips, for example 2 to
                // Commentary_doublecentury2.
                switch (UnityEngine.Random.Range(1, 3))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_doublecentury1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_doublecentury2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_doublecentury3);
                        break;
                }
                break;

            case CGameSoundManager.CommentaryType.draw:
                // Always plays the single draw clip, with no random choice.
                PlayIngameEventSounds(SoundType.Commentary_draw1);
                break;

            case CGameSoundManager.CommentaryType.fieldersenrty:
                break;

            case CGameSoundManager.CommentaryType.four:

                // RandomValue is defined outside this method and supplies the number here. Values
                // 1 to 5 pick a spoken four clip. Value 6 plays the outfield crowd cheer instead
                // of commentary. Any other value plays nothing because there is no default label.
                switch (RandomValue())
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_four1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_four2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_four3);
                        break;
                    case 4:
                        PlayIngameEventSounds(SoundType.Commentary_four4);
                        break;
                    case 5:
                        PlayIngameEventSounds(SoundType.Commentary_four5);
                        break;
                    case 6:
                        PlayIngameEventSounds(SoundType.sfx_cricket_inGame_crowd_cheer_outfield_01);
                        break;

                }
                break;

            case CGameSoundManager.CommentaryType.freehit:
                // The draw chooses between the two free-hit clips by number.
                switch (UnityEngine.Random.Range(1, 2))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_freehit1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_freehit2);
                        break;

                }
                break;

            case CGameSoundManager.CommentaryType.goodfielding:
                break;

            case CGameSoundManager.CommentaryType.halfcentury:
                // Both labels play Commentary_halfcentury_1, so either draw gives the same clip.
                switch (UnityEngine.Random.Range(1, 2))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_halfcentury_1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_halfcentury_1);
                        break;


                }
                break;

            case CGameSoundManager.CommentaryType.hattrick:
                // The draw chooses between the two hat-trick clips by number.
                switch (UnityEngine.Random.Range(1, 2))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_hattrick1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_hattrick2);
                        break;

                }
                break;

            case CGameSoundManager.CommentaryType.lbw:
                // Maps the draw to a numbered lbw clip, for example 1 to Commentary_lbw1.
                switch (UnityEngine.Random.Range(1, 3))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_lbw1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_lbw2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_lbw3);
                        break;
                }
                break;

            case CGameSoundManager.CommentaryType.lose:
                // Maps the draw to one of the numbered loss clips, for example 4 to
                // Commentary_lose4.
                switch (UnityEngine.Random.Range(1, 5))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_lose1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_lose2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_lose3);
                        break;
                    case 4:
                        PlayIngameEventSounds(SoundType.Commentary_lose4);
                        break;
                    case 5:
                        PlayIngameEventSounds(SoundType.Commentary_lose5);
                        break;

                }
                break;

            case CGameSoundManager.CommentaryType.newbatsmenentry:
                break;

            case CGameSoundManager.CommentaryType.noball:
                // Always plays the one no-ball clip.
                PlayIngameEventSounds(SoundType.Commentary_noball_1);
                break;

            case CGameSoundManager.CommentaryType.onerun:

                // Values 1 to 3 pick a spoken single-run clip. Values 4, 5 and 6 all fall into one
                // branch that plays the crowd cheer. So three of the six handled values give crowd
                // noise instead of a voice line.
                switch (RandomValue())
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_onerun_1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_onerun_2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_onerun_3);
                        break;

                    case 4:
                    case 5:
                    case 6:
                        PlayIngameEventSounds(SoundType.sfx_cricket_inGame_crowd_cheer_outfield_01);
                        break;
                }

                break;

            case CGameSoundManager.CommentaryType.runout:
                // Maps the draw to a numbered run-out clip, for example 2 to Commentary_runout_2.
                switch (UnityEngine.Random.Range(1, 5))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_runout_1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_runout_2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_runout_3);
                        break;
                    case 4:
                        PlayIngameEventSounds(SoundType.Commentary_runout_4);
                        break;
                    case 5:
                        PlayIngameEventSounds(SoundType.Commentary_runout_5);
                        break;
                }
                break;

            case CGameSoundManager.CommentaryType.six:
                // Unlike four, one run and two runs, each of the six handled RandomValue results
                // maps to its own spoken six clip, so a handled value always gives commentary and
                // never the crowd cheer.
                switch (RandomValue())
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_six1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_six2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_six3);
                        break;
                    case 4:
                        PlayIngameEventSounds(SoundType.Commentary_six4);
                        break;
                    case 5:
                        PlayIngameEventSounds(SoundType.Commentary_six5);
                        break;
                    case 6:
                        PlayIngameEventSounds(SoundType.Commentary_six6);
                        break;
                }
                break;

            case CGameSoundManager.CommentaryType.teamcentury:
                // The draw chooses between the two team-century clips by number.
                switch (UnityEngine.Random.Range(1, 2))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_teamcentury1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_teamcentury2);
                        break;

                }
                break;

            case CGameSoundManager.CommentaryType.teamdoublecentury:
                // Always plays the single team double-century clip.
                PlayIngameEventSounds(SoundType.Commentary_teamdoublecentury);
                break;

            case CGameSoundManager.CommentaryType.teamhalfcentury:
                // Plays the fixed Commentary_teamcentury2 clip, with no random choice.
                PlayIngameEventSounds(SoundType.Commentary_teamcentury2);
                break;

            case CGameSoundManager.CommentaryType.teamtripelcentury:
                // Plays the same fixed Commentary_teamcentury2 clip as the team half-century
                // branch.
                PlayIngameEventSounds(SoundType.Commentary_teamcentury2);
                break;

            case CGameSoundManager.CommentaryType.tournamentwin:
                switch (UnityEngine.Random.Range(1, 2))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_tournamentwin1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_tournamentwin2);
                        break;

                }
                break;

            case CGameSoundManager.CommentaryType.treerun:
                // The draw chooses between the spoken three-run clip (1) and the outfield crowd
                // cheer (2).
                switch (UnityEngine.Random.Range(1, 2))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_threerun);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.sfx_cricket_inGame_crowd_cheer_outfield_01);
                        break;

                }
                break;

            case CGameSoundManager.CommentaryType.tworun:

                // Values 1 to 4 pick a spoken two-run clip. Values 5 and 6 share the crowd cheer
                // branch.
                switch (RandomValue())
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_tworun1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_tworun2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_tworun3);
                        break;
                    case 4:
                        PlayIngameEventSounds(SoundType.Commentary_tworun4);
                        break;

                    case 5:
                    case 6:
                        PlayIngameEventSounds(SoundType.sfx_cricket_inGame_crowd_cheer_outfield_01);
                        break;
                }
                break;

            case CGameSoundManager.CommentaryType.wideball:
                // Maps the draw to a numbered wide clip, for example 3 to Commentary_wide_3.
                switch (UnityEngine.Random.Range(1, 3))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_wide_1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_wide_2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_wide_3);
                        break;

                }
                break;

            case CGameSoundManager.CommentaryType.win:
                // Maps the draw to a numbered win clip, for example 1 to Commentary_win1.
                switch (UnityEngine.Random.Range(1, 3))
                {
                    case 1:
                        PlayIngameEventSounds(SoundType.Commentary_win1);
                        break;
                    case 2:
                        PlayIngameEventSounds(SoundType.Commentary_win2);
                        break;
                    case 3:
                        PlayIngameEventSounds(SoundType.Commentary_win3);
                        break;

                }
                break;

            // Any event type without its own case plays nothing.
            default:
                break;
        }

    }
}
