/*
 * Tournament fixture page whose play click goes straight to the game state machine.
 */
using UnityEngine;

public class CFixturesPage : CUIPage
{
	/*** OnTournamentFixtureClickPlayCallback Callback ***/
	void OnClickPlay()
	{
        GameFSM.TournamentFixtureOnClickPlayCallback();
    }
}
