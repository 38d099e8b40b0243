/*
 * Maps numeric team strengths to named bands and keeps the results in static fields that UI pages
 * read. Start registers the instance in teamStrengthManager and loads the saved best user
 * strength. Pages read the raw strengths with getMyteamStrength or getOppTeamStrength and pass
 * them to setTeamStrengthParamaters, which caches the matching icon and level names. They then
 * read those names back through the matching getters. The boosted-strength lookups use the same
 * table but return their result without touching the cache.
 */
using UnityEngine;
using LORROTEC;

public class CTeamStrengthManager : CIGGameManager
{
        /// <summary>
        /// Set in Start, so it is null until this component has started.
        /// </summary>
        public static CTeamStrengthManager teamStrengthManager;
        /// <summary>
        /// Best user strength seen in World Tour mode. Start loads it from PlayerPrefs, where a
        /// missing key yields 0.
        /// </summary>
        public static int highestMyTeamStrength = 0;

        public static int myTeamStrength;
        public static int oppTeamStrength;

        public static string myTeamStrengthIconName;
        public static string oppTeamStrengthIconName;

        public static string myTeamStrengthRange;
        public static string oppTeamStrengthRange;

        public static string myTeamStrengthRangelevel;
        public static string oppTeamStrengthRangelevel;

        string highestTeamStrengthString = "HighestTeamStrength";

        /// <summary>
        /// Each row holds an inclusive lower bound, an exclusive upper bound, an icon name and a
        /// level name. The bands run without gaps from 0 to 100000, so any value in that range
        /// matches exactly one row; 1990, for example, falls in the second row (Novice-II), not the
        /// first.
        /// </summary>
        public static string[,] teamStrengthParameters = new string [,] {{"0","1990","Novice","Novice-I"},
                                                                         {"1990","2110","Novice","Novice-II"},
                                                                         {"2110","2230","Amateur","Amateur-I"},
                                                                         {"2230","2350","Amateur","Amateur-II"},
                                                                         {"2350","2470","Professional","Professional-I"},
                                                                         {"2470","2590","Professional","Professional-II"},
                                                                         {"2590","2710","Intercity","Intercity-I"},
                                                                         {"2710","2830","Intercity","Intercity-II"},
                                                                         {"2830","2950","League","League-I"},
                                                                         {"2950","3070","League","League-II"},
                                                                         {"3070","3190","National","National-I"},
                                                                         {"3190","3310","National","National-II"},
                                                                         {"3310","3430","International","International-I"},
                                                                         {"3430","3550","International","International-II"},
                                                                         {"3550","100000","Ultimate","Ultimate"}

    
                                                                     };

        void Start()
        {
                teamStrengthManager = this;
            highestMyTeamStrength = PlayerPrefs.GetInt(highestTeamStrengthString);
               
        }

	// Update is called once per frame
	void Update () {
	
	}

    public string getMyTeamName()
    {
        
        // The team is looked up by the user's team ID on every call; the name is not cached.
        CIGTeam pTeam = CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.UserTeamID);
        string teamName = pTeam.m_strTeamName;
  
           return teamName;
    }
    
    public string getOpponentTeamName()
    {
        CIGTeam pTeam = CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.OppositionTeamID);
        string teamName = pTeam.m_strTeamName;
        
        return teamName;
    }

    public int getMyteamStrength()
    {
               
        // Copies the global total into the static field, so myTeamStrength holds the latest read
        // even before setTeamStrengthParamaters runs.
        myTeamStrength = CGameSettings.totalTeamStrength ;
      
        return myTeamStrength;
    }

    public int getOppTeamStrength()
    {
        oppTeamStrength = CGameSettings.OpptotalTeamStrength;
        return oppTeamStrength;
    }

    /// <summary>
    /// Returns what the last setTeamStrengthParamaters call cached for team 0; it stays null until
    /// a call has matched a band.
    /// </summary>
    public string getMyTeamStrengthIconName()
    {
        return myTeamStrengthIconName;
    }

    public string getOppTeamStrengthIconName()
    {
        return oppTeamStrengthIconName;
    }

    public string getMyTeamStrengthLevel()
    {
        return myTeamStrengthRangelevel;
    }

    public string getOppTeamStrengthLevel()
    {
        return oppTeamStrengthRangelevel;
    }

    /// <summary>
    /// Finds the band for val and caches its icon and level for the user team when whichTeam is 0,
    /// or for the opponent for any other value. For example, val 2300 matches the 2230–2350 row and
    /// stores Amateur and Amateur-II. A value below 0, or at or above 100000, matches no row and
    /// leaves every cached field unchanged.
    /// </summary>
    public void setTeamStrengthParamaters(int val , int whichTeam)
    {
        // Length counts every cell of the 2D array, so dividing by the four columns gives the 15
        // rows.
        for(int i = 0 ; i< teamStrengthParameters.Length/4; i++)
        {
            if(val >= int.Parse(teamStrengthParameters[i,0]) && val <  int.Parse(teamStrengthParameters[i, 1]))
            {

                if (whichTeam == 0)
                {
                    myTeamStrength = val;
                    // The record only ever rises, and only in World Tour mode. It is written to
                    // PlayerPrefs as soon as it changes.
                    if (myTeamStrength > highestMyTeamStrength && CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
                    {
                        highestMyTeamStrength = myTeamStrength;
                        PlayerPrefs.SetInt(highestTeamStrengthString, highestMyTeamStrength);
                    }
                    myTeamStrengthIconName = teamStrengthParameters[i, 2];
                    myTeamStrengthRangelevel = teamStrengthParameters[i, 3];
                   
                }
                else
                {
                    oppTeamStrength = val;
                    oppTeamStrengthIconName = teamStrengthParameters[i, 2];
                    oppTeamStrengthRangelevel = teamStrengthParameters[i, 3];
                    
                }

                // Bands do not overlap, so the first match is the only one.
                break;
            }
        }
    }

    /// <summary>
    /// Runs the same band lookup as setTeamStrengthParamaters but returns the level name directly
    /// and caches nothing. An out-of-range value gives an empty string.
    /// </summary>
    public string getBoostedTeamStrengthLevel(int a_BoostedTeamStrength)
    {
        for (int i = 0; i < teamStrengthParameters.Length / 4; i++)
        {
            if (a_BoostedTeamStrength >= int.Parse(teamStrengthParameters[i, 0]) && a_BoostedTeamStrength < int.Parse(teamStrengthParameters[i, 1]))
            {
                return teamStrengthParameters[i, 3];

            }
        }
        return string.Empty;
    }


    /// <summary>
    /// Counterpart of getBoostedTeamStrengthLevel that returns the icon-name column instead, or an
    /// empty string when no band matches.
    /// </summary>
    public string getBoostedTeamStrengthLevelIconName(int a_BoostedTeamStrength)
    {
        for (int i = 0; i < teamStrengthParameters.Length / 4; i++)
        {
            if (a_BoostedTeamStrength >= int.Parse (teamStrengthParameters [i, 0]) && a_BoostedTeamStrength < int.Parse (teamStrengthParameters [i, 1])) {
                return teamStrengthParameters [i, 2];

            }
        }
        return string.Empty;

    }
}
