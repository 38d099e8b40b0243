/*
 * Wraps a CWorldTour in a ScriptableObject for saving and loading. Saving requests a remote
 * world-tour update and writes the tour locally. Loading restores the tour from the local save and
 * may clear its in-progress season or fixture.
 */
using UnityEngine;

public class CWorldTourData : ScriptableObject 
{
    public CWorldTour Tour;

    public CWorldTourData(CWorldTour a_tour)
    {
        Tour = new CWorldTour(a_tour);
    }
    public CWorldTourData(CWorldTourData a_tour)
    {
        Tour = new CWorldTour(a_tour.Tour);
    }
    public void saveWorldTourData()
	{
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldTourDataRC, true);
        if (Tour != null)
    		SerializedSave.Save("WorldTourData", Tour);
	}

    public void LoadWorldTourData()
    {
        if (Tour == null)
            Tour = new CWorldTour();

        if (SerializedSave.FileExist("WorldTourData"))
        {
            // The flag turns true at the first not-played team and is never reset. So the ongoing
            // fixture is cleared after each season only while every team seen so far has a played
            // status.
            bool bCheckPreviousFixturePlayed = false;

            SerializedSave.Load("WorldTourData", ref Tour, false);

            foreach(CSeason season in Tour.m_lstOfSeason)
            {
                if (season != null)
                {
                    foreach (CFixtures fixture in season.m_lstOfFixtures)
                    {
                        foreach (CWorldTourTeam team in fixture.m_lstOfTeam)
                        {
                            if (team.m_MatchStatus == CWorldTourTeam.EMatchStatus.NotPlayed)
                            {
                                bCheckPreviousFixturePlayed = true;
                            }
                        }
                    }
                }


                if (!bCheckPreviousFixturePlayed)
                {
                    Tour.OnGoingSeason.OnGoingFixture = null;
                }
            }
        }
        else
        {
            // Without a save file there is no ongoing season.
            Tour.OnGoingSeason = null;
        }
    }

    public void setMatchData()
    {
    }
}
