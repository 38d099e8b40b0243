/*
 * Holds per-country data for the batting-only tournament: stored win counts, plus constant
 * targets, level numbers, rewards and replay rewards for 14 countries ordered from UAE (level 0)
 * to South Africa (level 13).
 */
using UnityEngine;
/// <summary>
/// Class to maintain country names
/// </summary>
public class COnlyBatsCountrySettings  {

	/// <summary>
	/// These field initializers read PlayerPrefs each time an instance is constructed. Every new
	/// instance therefore takes a fresh snapshot of the stored counts, with 0 for any key that was
	/// never saved. Unity permits these reads only on the main thread.
	/// </summary>
	public int UAE_WON=  PlayerPrefs.GetInt("uae_won",0);
	public int SCOTLAND_WON=  PlayerPrefs.GetInt("scotland_won",0);
	public int IRELAND_WON= PlayerPrefs.GetInt("ireland_won",0);
	public int AFGHANISTAN_WON= PlayerPrefs.GetInt("afghanistan_won",0);
	public int ZIMBABWE_WON= PlayerPrefs.GetInt("zimbabwe_won",0);
	public int BANGLADESH_WON= PlayerPrefs.GetInt("bangladesh_won",0);
	public int WESTINDIES_WON= PlayerPrefs.GetInt("westindies_won",0);
	public int NEWZEALAND_WON= PlayerPrefs.GetInt("newzealand_won",0);
	public int PAKISTAN_WON= PlayerPrefs.GetInt("pakistan_won",0);
	public int ENGLAND_WON= PlayerPrefs.GetInt("england_won",0);
	public int SHRILANKA_WON= PlayerPrefs.GetInt("shrilanka_won",0);
	public int INDIA_WON= PlayerPrefs.GetInt("india_won",0);
	public int AUSTRALIA_WON=PlayerPrefs.GetInt("australia_won",0);
	public int SOUTHAFRICA_WON=PlayerPrefs.GetInt("southafrica_won",0);
	
	
	
	
	
	/// <summary>
	/// Targets rise with each level. The same level and target pairs appear as literals in the
	/// tournament map's play handler, for example India at level 11 with 111, and UAE at level 0
	/// with 19.
	/// </summary>
	public const int UAE_TARGET=19;
	public const  int SCOTLAND_TARGET=22;
	public const  int IRELAND_TARGET=26;
	public const  int AFGHANISTAN_TARGET=31;
	public const  int ZIMBABWE_TARGET=36;
	public const  int BANGLADESH_TARGET=43;
	public const  int WESTINDIES_TARGET=50;
	public const  int NEWZEALAND_TARGET=59;
	public const  int PAKISTAN_TARGET=69;
	public const  int ENGLAND_TARGET=81;
	public const  int SHRILANKA_TARGET=95;
	public const  int INDIA_TARGET=111;
	public const  int AUSTRALIA_TARGET=131;
	public const  int SOUTHAFRICA_TARGET=153;
	
	/// <summary>
	/// Level numbers index the map page's CountryIcons array and the stored "OnlyBattingLevel"
	/// value, so the icon order in the scene must follow this sequence.
	/// </summary>
	public const  int Uae_Level=0;
	public const  int Scotland_Level=1;
	public const  int Ireland_Level=2;
	public const  int Afghanistan_Level=3;
	public const  int Zimbabwe_Level=4;
	public const  int Bangladesh_Level=5;
	public const  int WestIndies_Level=6;
	public const  int Newzealand_Level=7;
	public const  int Pakistan_Level=8;
	public const  int England_Level=9;
	public const  int Shrilanka_Level=10;
	public const  int India_Level=11;
	public const  int Australia_Level=12;
	public const  int SouthAfrica_Level=13;
	
	/// <summary>
	/// The reward is 15 times (level + 1) for every level up to Australia (level 12 gives 15 × 13 =
	/// 195). The final level, South Africa, breaks the pattern with 1500.
	/// </summary>
	public  const int Uae_reward=15;	
	public  const int Scotland_reward=30;
	public  const int Ireland_reward=45;
	public  const int Afghanistan_reward=60;
	public  const int Zimbabwe_reward=75;
	public  const int Bangladesh_reward=90;
	public  const int WestIndies_reward=105;
	public  const int Newzealand_reward=120;
	public  const int Pakistan_reward=135;
	public  const int England_reward=150;
	public  const int Srilanka_reward=165;	
	public  const int India_reward=180;	
	public  const int Australia_reward=195;
	public  const int SouthAfrica_reward=1500;
	
	
	/// <summary>
	/// The replay reward is 5 times (level + 1). For example, England at level 9 gives 5 × 10 = 50.
	/// </summary>
	public  const int Uae_replayreward=5;	
	public  const int Scotland_replayreward=10;
	public  const int Ireland_replayreward=15;
	public  const int Afghanistan_replayreward=20;
	public  const int Zimbabwe_replayreward=25;
	public  const int Bangladesh_replayreward=30;
	public  const int WestIndies_replayreward=35;
	public  const int Newzealand_replayreward=40;
	public  const int Pakistan_replayreward=45;
	public  const int England_replayreward=50;
	public  const int Shrilanka_replayreward=55;	
	public  const int India_replayreward=60;	
	public  const int Australia_replayreward=65;	
	public  const int SouthAfrica_replayreward=70;

}
