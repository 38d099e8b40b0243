using UnityEngine;


/// <summary>
/// THis class holds all Constant Values which the game uses. No other CScript should hold another constant 
/// declaration which is required by the Game.
/// </summary>

public class CGameConstants  {

    #region Attribute Map, where power(0), ability(1), accuracy(2), and dexterity(3) are 'in-game' attributes(rows) 
    // and bowlPower(4), bowlAcc(5), bowlAbil(6), batPower(7), batAcc(8), batAbil(9), batElev(10), runningSpeed(11), catching(12), throwing(13) are 'display' attributes(column)
    public static byte[,] ATTRIBUTE_MAP = new byte[,] {{0,4,5,6,10,11,12},  // 0 - AttributeMap for Power
                        							   {1,4,7,8,10,11,13},  // 1 - AttributeMap for Ability
                        							   {2,5,7,9,10,12,13},  // 2 - AttributeMap for Accuracy
                        							   {3,6,8,9,11,12,13}}; // 3 - AttributeMap for Dexterity

    #endregion


    #region Game enums

    /// <summary>
    /// enum for Card Types
    /// </summary>
    public enum CardType
    {
        CARD_TYPE_BRONZE,
        CARD_TYPE_SILVER,
        CARD_TYPE_GOLD,
        CARD_TYPE_PLATINUM,
        CARD_TYPE_LEGENDARY
    }

    /// <summary>
    /// Enum for Player Types
    /// </summary>
    public enum PlayerType
    {
        PLAYER_TYPE_BATTING,
        PLAYER_TYPE_BOWLING,
        PLAYER_TYPE_ALL_ROUNDER,
        PLAYER_TYPE_WICKETKEEPER
    }

    public enum InGameStates
    {
        INGAME_STATE_NONE,
        INGAME_STATE_NOT_CONNECTED,
        INGAME_STATE_CONNECTED,
        INGAME_STATE_DISTRIBUTE_CARDS,
        INGAME_STATE_TOSS,
        INGAME_STATE_START_GAME,
        INGAME_STATE_RANDOM_MODE_SELECTING,
        INGAME_STATE_RANDOM_MODE_SELECTED,
        INGAME_STATE_CARD_SELECTED,
        INGAME_STATE_STANCE_SELECTED,
        INGAME_STATE_CARD_SUBMITTED,
        INGAME_STATE_CARD_BATTLING,
        INGAME_STATE_CARD_BATTLE_RESULT,
        INGAME_STATE_CARD_BATTLE_SHOW_WINNING_CARD,
        INGAME_STATE_RESET_FOR_NEXT_TURN,
        INGAME_STATE_INNINGS_OVER,
        INGAME_STATE_END_RESULT
    }

    // Player card battle results
    public enum CardBattleResult
    {
        RESULT_WIN,
        RESULT_DRAW,
        RESULT_LOSE
    }

    /// <summary>
    /// The order must match the rows of ATTRIBUTE_MAP.
    /// </summary>
    public enum CardAttributes
    {
        ATTR_POWER,
        ATTR_ABILITY,
        ATTR_ACCURACY,
        ATTR_DEXTERITY
    }

    /// <summary>
    /// Indexes RANDOM_MODE_STRING one to one, 14 entries each. FITNESS is shown as "DEXTERITY".
    /// </summary>
    public enum RandomMode
    {
        RANDOM_MODE_POWER,
        RANDOM_MODE_ABILITY,
        RANDOM_MODE_ACCURACY,
        RANDOM_MODE_FITNESS,
        RANDOM_MODE_POWER_ABILITY,
        RANDOM_MODE_POWER_ACCURACY,
        RANDOM_MODE_POWER_FITNESS,
        RANDOM_MODE_ABILITY_ACCURACY,
        RANDOM_MODE_ABILITY_FITNESS,
        RANDOM_MODE_ACCURACY_FITNESS,
        RANDOM_MODE_POWER_ABILITY_ACCURACY,
        RANDOM_MODE_POWER_ABILITY_FITNESS,
        RANDOM_MODE_POWER_ACCURACY_FITNESS,
        RANDOM_MODE_ABILITY_ACCURACY_FITNESS
    }

    #endregion
    /// <summary>
    /// Enum to Denote all the Currencies the game has.
    /// </summary>
    public enum CurrenySprite
    {
        Goldbar = 2,
        Coins = 1
    }

    /// <summary>
    /// Constant strings for Random Modes
    /// </summary>
    public static string[] RANDOM_MODE_STRING = new string[] 
        {	
            "POWER" ,
            "ABILITY" ,
            "ACCURACY" ,
            "DEXTERITY" ,
            "POWER AND ABILITY" ,
            "POWER AND ACCURACY" ,
            "POWER AND DEXTERITY" ,
            "ABILITY AND ACCURACY" ,
            "ABILITY AND DEXTERITY" ,
            "ACCURACY AND DEXTERITY" ,
            "POWER, ABILITY\n AND ACCURACY" ,
            "POWER, ABILITY\n AND DEXTERITY" ,
            "POWER, ACCURACY\n AND DEXTERITY" ,
            "ABILITY, ACCURACY\n AND DEXTERITY"
        };

    /// <summary>
    /// Constant Strings for Stances
    /// </summary>
    public static string[] STANCE_STRING = new string[]{	"Defensive" ,
        "Balanced" ,
        "Aggressive"
    };
	
    public const float fElapsedTimer = 300.0f;
}
