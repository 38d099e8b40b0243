/*
 * Reads and writes the game's player data and master data in an App42 document store, and keeps
 * copies of the per-user documents in files under Application.persistentDataPath. Each request
 * method first stores a NetworkCall value in the shared NetworkManager.NetwokCallToken. It then
 * passes the store a callback object that GetCallBack builds for that call. OnException and the
 * local-save dispatch later switch on that same token, so starting a new request before the last
 * one settles replaces the token they will see. SaveOrUpdateDocumentByKeyValueInLocal merges JSON
 * pairs into the local file and, when asked, runs the completion handlers a server response would
 * run. CompareLocalAndServerData parses those files against server responses held by CGameFSM to
 * report differences in currency, inventory, experience and tour results.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using AssemblyCSharp;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
/// <summary>
/// A singleton that owns a single StorageService. ReInitialize must have built that service, while
/// the device was online, before any method here that reaches m_StorageService is called.
/// </summary>
public class StorageManager:Singleton<StorageManager>,ISingleton
{
    /// <summary>
    /// Built from NetworkManager.ServiceAPI in ReInitialize, but only when NetworkManager reports
    /// online; it stays null until that happens.
    /// </summary>
    private StorageService m_StorageService;
    #region Variables
   	/// <summary>
   	/// Remote collection for the inventory and profile document. The same name also prefixes the
   	/// local file UserData_&lt;user&gt; that ReadFromUserData and UserDataExists build by hand, so
   	/// renaming it separates local saves from those readers.
   	/// </summary>
   	public const string m_userInventoryCollection = "UserData";
    /// <summary>
    /// Remote collection for the game-specific document. Its name also prefixes the local file
    /// UserProfileProCricket_&lt;user&gt; that ReadFromGameSpecificData reads, so the two strings
    /// must stay equal.
    /// </summary>
    public const string m_GameSpecificUserDataCollection = "UserProfileProCricket";
    public const string m_EventsUserDataCollection = "UserDataEventsProCricket";
    /// <summary>
    /// The field in every per-user document that holds UserManager.UserName; every per-user lookup
    /// and upsert in this class is keyed on it.
    /// </summary>
    public const string m_userIdKey = "uid";
    /// <summary>
    /// Field names inside the inventory-collection document. CompareLocalAndServerData splits the
    /// inv and pro1 values on ';' and ',', so it relies on the text layout those values are saved
    /// in.
    /// </summary>
    public const string m_userInventoryKey = "inv";
    public const string m_userProfileKey = "pro1";
    public const string m_userSalesKey = "sales";
    public const string m_userEventsDataKey = "evnt";
    public const string m_userMailKey = "pendingGiftCard";
	public const string m_fbIdKey = "fbId";
    //New Table
    public const string KEY_ACHIEVEMENT_VERSION = "ach2";
	public const string KEY_FEATURE_PALYER_VERSION = "featuredPlayersData";
	
    /// <summary>
    /// Field names of the game-specific user document. CreateDefaultData, UpdateGameCollection and
    /// SynGameCollectionToServer write them, and CompareLocalAndServerData reads pro2, the WorldCup
    /// fields and the tour fields back.
    /// </summary>
    public const string m_userProfileKeyRC = "pro2";
    public const string m_userStorageRC = "storage2";
    public const string m_userDaliyObjective = "dob2";
    public const string m_userSeasonKey = "season";
    public const string m_userFixtureKey = "fixture";
    public const string m_userFixtureTeamKey = "fixtureTeam";
    /// <summary>
    /// Its value is built in this class as "teamId,matchesPlayed,0,0,worldCupsWon,purchased";
    /// CompareLocalAndServerData reads index 1 of that list as matches played.
    /// </summary>
    public const string m_userWorldCup_infoKey = "WorldCup_UserInfo";
    public const string m_userWorldCupGroupStageKey = "WorldCup_GroupStage";
    public const string m_userWorldCupQualifierStageKey = "WorldCup_QualifierStage";
    public const string m_userWorldCupSemifinalStageKey = "WorldCup_SemifinalStage";
    public const string m_userWorldCupFinalStageKey = "WorldCup_FinalStage"; 
	public const string m_userRemoveAds_infoKey = "RemoveAds_Info"; 
    public const string m_userOnlyBatting_infoKey = "OnlyBatting_Info"; 
    public const string m_userOnlyBattingLevel_infoKey = "OnlyBattingLevel_Info";
    public const string m_userPlayerCountryLevel_infoKey = "PlayerCountryLevel_Info";
    public const string m_QuickMatchOver_2_infoKey= "QuickMatchOver_2";
    public const string m_QuickMatchOver_5_infoKey= "QuickMatchOver_5";
    public const string m_QuickMatchOver_20_infoKey= "QuickMatchOver_20";

    /// <summary>
    /// Both values are copied from PlayerPrefs strings that are stored already encoded. When a key
    /// is missing, an encoded default is used instead.
    /// </summary>
    public const string m_MultiplayerLeagueMatchCountKey = "matchCount";
	public	const	string	m_MultiplayerLeagueRewardKey	= "NonRewardedLeague";

    /// <summary>
    /// Shared across all callers for the whole process lifetime; Log only appends to it and nothing
    /// in this class clears it.
    /// </summary>
    private static	string		loadingLogs					= "";


// New Version
    
    public static string NewVersion = "101";
    /// <summary>
    /// Static initializers run once, when the type is initialized, so every derived key freezes the
    /// value NewVersion had at that moment. With "101" this key is "ver-101", and assigning
    /// NewVersion later changes none of these keys.
    /// </summary>
    public static string VersionDataID = "ver-" + NewVersion;
    public static string KEY_ECONOMYMASTER_VERSION = "economyMaster-" + NewVersion;
    public static string KEY_DAILY_OBJECTIVE_VERSION = "do2-" + NewVersion;
    public static string KEY_ESSENICATIONAL_ASSETBUNDLES = "eab2-" + NewVersion;
    public static string KEY_ASSETBUNDLES = "ab2-" + NewVersion;
    public static string KEY_OTHER_ASSETBUNDLES = "oab2-" + NewVersion;
    public static string KEY_ECONOMYDATA_VERSION = "ecoData1-"+ NewVersion;
    public static string KEY_EVENTSDATA_VERSION = "wdm-" + NewVersion;
    public static string KEY_LATESTDAILYOBJECTIVES = "latestObjectives2-" + NewVersion;
    public static string KEY_ABUSIVEDATA_VERSION = "abuse-" + NewVersion;
    public static string KEY_MASTER_TABLE_VERSION = "mtd-" + NewVersion;
    public static string KEY_PROMOTION_DATA_VERSION = "promo2-" + NewVersion;
    public static string KEY_STORE_UI_DATA_VERSION = "storeTabData-" + NewVersion;
    public static string KEY_AB_TEST_VERSION = "test2-" + NewVersion;
    public static string KEY_BATTING_XML_VERSION = "battingXmlData-" + NewVersion;
    public static string KEY_WORLDTOURMATCHINFODATA_VERSION = "worldTourMatchInfo-" + NewVersion;
    /// <summary>
    /// These two keys carry no version suffix, so they stay the same whatever NewVersion holds.
    /// </summary>
    public static string KEY_SHOWADS_VERSION = "showads";
    public static string KEY_CONFIG_VERSION = "config";
    
    public static string KEY_GAME_STORE_URL = "Game_Store_URL-" + NewVersion;
    public static string KEY_GAME_VERSION = "gm2And-" + NewVersion;
    #endregion
    #region MultiPlayer
    /// <summary>
    /// Collection names for multiplayer team and challenger documents. The multiplayer queries pass
    /// them straight to the store.
    /// </summary>
    private string playerCurrentTeamForMultiplayer = "playerCurrentTeamForMultiplayer";
    private string challangersList = "challengersList";
    #endregion
    #region Collections
    public bool IsComingForObjectivesAndAchievments;
    /// <summary>
    /// Database name used, through DbName, as the first argument of every storage call in this
    /// class.
    /// </summary>
    private string m_dbName									= "MAIN";
    private string m_masterTableCollection = "MasterTableData";
    private string m_leagueCollection = "LeagueDetails";
    private string m_configCollection = "Config";
    private string m_aBTestCollection = "ActiveABTestGm2";
    private string m_eventCollection = "EventsData";
    private string m_facebookCollection = "FacebookIdData";
	
	#endregion
	#region DocID{s}
	/// <summary>
	/// Server document ids. UpdateCommonCollection sends its partial update only while
	/// m_inventoryDocId is non-empty. The local-save dispatch for the inventory and user-data loads
	/// resets these ids to empty.
	/// </summary>
	private string m_inventoryDocId							= string.Empty;
	private string m_userDataDocId							= string.Empty;
	private string m_drmDocId = string.Empty;
    #endregion
    #region ProDataUsage
    /// <summary>
    /// Cleared on every OnSuccess. While it is true, OnException shows the purchase-failure popup
    /// and returns instead of running its normal handling.
    /// </summary>
    private bool m_isStoringInAppPurcahseData = false;
    /// <summary>
    /// SyncToServerInProgress is set by StartSyncToServer before that method checks connectivity.
    /// ShouldSyncToServer is raised by SaveOrUpdateDocumentByKeyValueInLocal whenever its caller
    /// asks for a later sync.
    /// </summary>
    public bool SyncToServerInProgress;
    public bool ShouldSyncToServer;
    #endregion
    #region ErrorResultString
    /// <summary>
    /// Text of the last success object or exception; each OnSuccess and OnException overwrites it.
    /// </summary>
    private string result = string.Empty;
    #endregion
    #region Encrytion
    private StringCipher m_encrytiponKeys;
    #endregion
    #region Constructor
    /// <summary>
    /// Has no access modifier, so it is private in C#; code outside this class cannot create
    /// instances with new.
    /// </summary>
    StorageManager()
    {
    }
    #endregion
    #region ISingleton Functions
    /// <summary>
    /// ISingleton hook that runs when the instance is made. It creates the cipher first and then
    /// tries to build the storage service.
    /// </summary>
    public void OnInstanceCreated()
    {
        m_encrytiponKeys = new StringCipher();
        
        ReInitialize();
    }
    #endregion
    #region Public Function
    /// <summary>
    /// Can be called again later, for example after connectivity returns, to build the service that
    /// was skipped while offline.
    /// </summary>
    public void ReInitialize()
    {
			if ( Singleton<NetworkManager>.Instance == null )
			{
				DebugUtils.Warning ( "NetworkManager Instance was null" );
			}
			
            // When offline it returns before touching m_StorageService, so the service keeps
            // whatever value it had before.
            if ( !Singleton<NetworkManager>.Instance.IsOnline )
            {
                return;
            }

       
			if( Singleton<NetworkManager>.Instance.ServiceAPI == null )
			{
				DebugUtils.Warning ( "The Serive API object was null" );
			}
			
            m_StorageService = Singleton<NetworkManager>.Instance.ServiceAPI.BuildStorageService();
            DebugUtils.Log ( "StorageManager Instance Created" );


            // Resets the shared token once the service exists, so no earlier request's token is
            // left for OnException or the local dispatch to act on.
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        }
	
	/// <summary>
	/// Read-only view of the accumulated log text built by Log.
	/// </summary>
	public static string LoadingLogs
	{
		get { return loadingLogs; }
	}
	/// <summary>
	/// Each message is prefixed with "&gt;&gt;" and ends with a newline. For example, Log("a") then
	/// Log("b") leaves "&gt;&gt;a\n&gt;&gt;b\n".
	/// </summary>
	public static void Log ( string a_message )
	{
		loadingLogs += ">>"+a_message + "\n";
	}
				
    public string DbName
    {
        get
        {
			return m_dbName;
        }
    }

    /// <summary>
    /// Settable from outside, so whichever code learns the server document id stores it here for
    /// UpdateCommonCollection to use.
    /// </summary>
    public string InventoryDocId
    {
        get
        {
            return m_inventoryDocId;
        }
        set
        {
            m_inventoryDocId = value;
        }
    }

    public string UserDataDocId
    {
        get
        {
            return m_userDataDocId;
        }
        set
        {
            m_userDataDocId = value;
        }
    }

    public bool IsStoringInAppPurcahseData
    {
        get
        {
            return m_isStoringInAppPurcahseData;
        }
        set
        {
            m_isStoringInAppPurcahseData = value;
        }
    }
    #region Network Functions
    
    /// <summary>
    /// Turns a NetworkCall into a new callback instance and gives that instance the same call
    /// value, so the shared handler classes can tell which request they are answering. A fresh
    /// object is created on each call.
    /// </summary>
    App42CallBack GetCallBack( NetworkCall a_call )
    {
		IGNetworkCallBack callBack = null;
        switch (a_call)
        {
			case NetworkCall.LoadUserABTestData:
				{
					callBack = new NCBLoadUserABTestData( a_call );
					break;
				}

			case NetworkCall.AddOrUpdataUserABTestData:
				{
					callBack = new NCBAddOrUpdataUserABTestData( a_call );
					break;
				}
        case NetworkCall.AddOrUpdataUserDataForEvents:
            {
                callBack = new NCBAddOrUpdataUserDataForEvents(a_call);
                break;
            }
            case NetworkCall.LoadUserInventory:
            {
                callBack = new NCBLoadUserInventory(a_call);
                break;
            }
            case NetworkCall.LoadGameSpecificUserData:
            {
                callBack = new NCBLoadGameSpecificUserData(a_call);
                break;
            }
        // Both events loads use the same callback class; only the NetworkCall passed in separates
        // LoadUserEventsData from LoadUserEventsDataOnly.
        case NetworkCall.LoadUserEventsData:
            {
                callBack = new NCBLoadEventsUserData(a_call);
                break;
            }
        case NetworkCall.LoadUserEventsDataOnly:
            {
                callBack = new NCBLoadEventsUserData(a_call);
                break;
            }
            case NetworkCall.UpdateUserData:
            {
			    callBack = new NCBUpdateUserData(a_call);
                break;
            }
        case NetworkCall.LoadVersionData:
			{
				callBack = new NCBLoadVersionData( a_call );
                break;
            }
	        case NetworkCall.LoadAbusiveData:
			{
				callBack = new NCBLoadAbusiveData( a_call );
                break;
            }
	        case NetworkCall.LoadStoreUIData:
			{
				callBack = new NCBLoadStoreTabData( a_call );
                break;
            }
	        case NetworkCall.LoadMasterEconomyData:
            {
			    callBack = new NCBLoadMasterEconomyData(a_call);
                break;
            }           
            case NetworkCall.LoadPromotionData:
            {
			    callBack = new NCBLoadPromotionData(a_call);
                break;
            }
        case NetworkCall.LoadMasterEventData:
            {
                callBack = new NCBLoadEventsData(a_call);
                break;
            }
        case NetworkCall.LoadDailyObjectiveMasterData:
			{
				callBack = new NCBLoadDailyObjectiveMasterData( a_call );
                break;
            }
	        case NetworkCall.LoadLatestObjectives:
			{
				callBack = new NCBLoadLatestObjectives( a_call );
                break;
            }
	        case NetworkCall.CreateUserInventory:
            {
			    callBack = new NCBCreateUserInventory(a_call);
                break;
            }
	        case NetworkCall.CreateUserData:
            {
			    callBack = new NCBCreateUserData(a_call);
                break;
            }
	        case NetworkCall.AddOrUpdateFacebookIdLink:
			{
				callBack = new NCBAddOrUpdateFacebookIdLink( a_call );
                break;
            }
	        case NetworkCall.GetShephertzId:
			{
				callBack = new NCBGetShephertzId( a_call );
				break;
			}
	        case NetworkCall.GetFacebookIds:
			{
				callBack = new NCBGetFacebookIds( a_call );
				break;
            }
	        case NetworkCall.UpdateDailyObjective:
			{
				callBack = new NCBUpdateDailyObjective( a_call );
				break;
			}
	        case NetworkCall.LoadPlayerDataFTUE:
			{
				callBack = new NCBPlayerDataFTUE( a_call );
				break;
			}
	        case NetworkCall.UpdateUserCount:
			{
				callBack = new NCBUpdateUserCount( a_call );
				break;
			}
	        case NetworkCall.LoadDRMUIDData:
			{
				callBack = new NCBLoadDRMUIDData( a_call );
				break;
			}
	        case NetworkCall.UpdateDRMUIDData:
			{
				callBack = new NCBUpdateDRMUIDData( a_call );
				break;
			}
	        case NetworkCall.ReUpdateNewUserData:
			{
				callBack = new NCBReUpdateNewUserData( a_call );
				break;
			}
	        case NetworkCall.SyncUserData:
			{
				callBack = new NCBSyncUserData( a_call );
				break;
			}
	        case NetworkCall.SyncUserProfile:
			{
				callBack = new NCBSyncUserProfile( a_call );
				break;
			}
	        case NetworkCall.SyncUserInventory:
			{
				callBack = new NCBSyncUserInventory( a_call );
				break;
			}
	        case NetworkCall.SyncUserDataFromServer:
			{
				callBack = new NCBSyncUserDataFromServer( a_call );
				break;
			}
	        case NetworkCall.SyncUserProfileFromServer:
			{
				callBack = new NCBSyncUserProfileFromServer( a_call );
				break;
			}
	        case NetworkCall.ManageDRMUIDKeys:
			{
				callBack = new NCBManageDRMUIDKeys( a_call );
				break;
			}
	        case NetworkCall.LoadFeaturedPlayersData:
			{
				callBack = new NCBFeaturedPlayersData( a_call );
				break;
			}
           
	        case NetworkCall.LoadSalePopup:
			{
				callBack = new NCBSalesPopUp( a_call );
				break;
			}
            case NetworkCall.LoadShowAds:
            {
                callBack = new NCBShowAdsData(a_call);
				break;
			}
            case NetworkCall.LoadBattingAIdata:
            {
                callBack = new NCBBattingAIData(a_call);
				break;
			}
			case NetworkCall.LoadingBowlingAIdata:
			{
			    callBack = new NCBBowlingAIXMLdata(a_call);
				break;
			}
            case NetworkCall.LoadWorldTourMatchInfoData:
            {
                callBack = new NCBWorldTourMatchInfoData(a_call);
				break;
			}
            case NetworkCall.LoadLeagueData:
            {
                callBack = new NCBMultiplayerLeagueSystemData(a_call);
				break;
			}
            case NetworkCall.LoadMultiplayerRewardData:
            {
                
		  	    break;
            }
            case NetworkCall.GetOpponentPlayerForChallange:
            {
                callBack = new NCBMultiplayerPlayingTeamInfo(a_call);
				break;
			}
            case NetworkCall.ChallengersTeamInfo:
            {
                callBack = new NCBChallengersTeamInfo(a_call);
				break;
			}
            case NetworkCall.SaveOrUpdateMyTeamInfo:
            {
                callBack = new NCBMyTeamInfo(a_call);
				break;
			}
            case NetworkCall.SaveChallangedPlayerData:
            {
                callBack = new NCBSaveChallangedPlayerData(a_call);
				break;
			}
             case NetworkCall.LoadChallengersData:
            {
                callBack = new NCBGetChallengersList(a_call);
				break;
			}
            case NetworkCall.LoadConfig:
            {
                callBack = new NCBLoadConfigData(a_call);
				break;
			}
            case NetworkCall.LoadDailyBonusGridData:
            {
                callBack = new NCBDailyBonusGrid(a_call);
				break;
			}
           
			
	        // A call with no mapping logs a warning and returns null, so the storage request
	        // receives no callback object.
	        default:
			{
				DebugUtils.Warning ( string.Empty + a_call + " does not have callback class associated with it." );
				break;
            }
        }
		
		return callBack;
    }

    /// <summary>
    /// Loads this player's A/B test document by uid. Offline, it returns without changing the
    /// token.
    /// </summary>
    public void LoadABData()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }

		// The token is set before the request, and GetCallBack reads it back, so the callback and
		// the token always agree.
		Singleton<NetworkManager>.Instance.NetwokCallToken 
		= NetworkCall.LoadUserABTestData;

        m_StorageService.FindDocumentByKeyValue(DbName, m_aBTestCollection,
		m_userIdKey, UserManager.Instance.UserName, GetCallBack( Singleton<NetworkManager>.Instance.NetwokCallToken ) );
    }
    
	/// <summary>
	/// Stores one event score document, keyed by a composite "unq" id built from the user name and
	/// either a match id or a tournament id. A null dictionary is only logged.
	/// </summary>
	public void AddEventScoreData(Dictionary<string,object> a_dictionary)
	{
        bool isTournamentId = false;
		if (a_dictionary != null) {
            // Dictionary.Add throws ArgumentException on a duplicate key. The caller's dictionary
            // must not already contain uid or unq, nor matchId when only tournamentId is given.
            a_dictionary.Add(m_userIdKey, UserManager.Instance.UserName);
			string m_userIdHdr = string.Empty;
            // matchId wins when both ids are present. With user "u1" and matchId 42, unq becomes
            // "u1_42". With only tournamentId 7 it becomes "u1_7", and matchId "0" is added to the
            // dictionary.
            if(a_dictionary.ContainsKey("matchId"))
            {
                m_userIdHdr = UserManager.Instance.UserName + "_" + a_dictionary["matchId"];
            }
            else if(a_dictionary.ContainsKey("tournamentId")){
                m_userIdHdr = UserManager.Instance.UserName + "_" + a_dictionary["tournamentId"];
                isTournamentId = true;
                a_dictionary.Add("matchId", "0");
            }
            else
            {
                DebugUtils.LogError("Key matchId/tournamentId missing");
                return;
            }
			a_dictionary.Add("unq",m_userIdHdr);
			// Tournament scores first look up the existing document by unq and hand the built
			// dictionary to NCBUpdateUserTourData. Match scores are upserted straight away under
			// the UpdateUserData callback.
			if(isTournamentId)
            {
                m_StorageService.FindDocumentByKeyValue(DbName, m_eventCollection, "unq", m_userIdHdr, new NCBUpdateUserTourData(NetworkCall.UpdateUserData,a_dictionary));
            }
            else
            {
                m_StorageService.SaveOrUpdateDocumentByKeyValue(DbName, m_eventCollection, "unq", m_userIdHdr, a_dictionary,GetCallBack(NetworkCall.UpdateUserData));
            }
		}else {
            DebugUtils.LogError("Null argument passed");
        }
    }
    
	/// <summary>
	/// Upserts a dictionary that already carries unq, as AddEventScoreData builds it. A dictionary
	/// without unq throws KeyNotFoundException at the indexer.
	/// </summary>
	public void AddEventScoreDataAfterSearch(Dictionary<string,object> a_dictionary)
	{
        m_StorageService.SaveOrUpdateDocumentByKeyValue(DbName, m_eventCollection, "unq", a_dictionary["unq"].ToString(), a_dictionary, GetCallBack(NetworkCall.UpdateUserData));
    }
    
	/// <summary>
	/// Same query as LoadEventScoreDataUser. The other-user variant is chosen there by whether the
	/// dictionary carries a uid entry.
	/// </summary>
	public void LoadEventScoreDataOtherUser(Dictionary<string,object> a_dictionary)
	{
        LoadEventScoreDataUser(a_dictionary);
	}
	
    public void LoadEventScoreDataUser(Dictionary<string,object> a_dictionary)
    {
        // A uid entry in the dictionary means another player's scores are queried and the
        // OtherUser tokens are used; otherwise the logged-in user's name is used.
        bool isForOtherUser = a_dictionary != null && a_dictionary.ContainsKey(m_userIdKey);
		if (a_dictionary != null) {
            string paramKeyType = string.Empty;
			// tournamentId is checked before eventId, so a dictionary holding both is treated as a
			// tournament lookup. A dictionary holding neither is logged and dropped.
			if(a_dictionary.ContainsKey("tournamentId")){
                paramKeyType = "tournamentId";
                Singleton<NetworkManager>.Instance.NetwokCallToken = isForOtherUser ? NetworkCall.GetHighestScoreTournamentOfOtherUser : NetworkCall.GetHighestScoreTournament;
            }else if (a_dictionary.ContainsKey("eventId")) {
                paramKeyType = "eventId";
                Singleton<NetworkManager>.Instance.NetwokCallToken = isForOtherUser ? NetworkCall.GetHighestScoreMatchOfOtherUser : NetworkCall.GetHighestScoreMatch;
			}
            else{
                DebugUtils.LogError("Key eventId/tournamentId missing");
                return;
            }
            
            // Builds "<idKey> == value AND uid == user". For example, eventId 5 for the current
            // user "u1" gives eventId==5 AND uid=="u1".
            Query paramQ = QueryBuilder.Build(paramKeyType, a_dictionary[paramKeyType], Operator.EQUALS);
			Query userNameQ;
            userNameQ = QueryBuilder.Build(m_userIdKey, isForOtherUser ? a_dictionary[m_userIdKey] : UserManager.Instance.UserName, Operator.EQUALS);
            Query evntpUserNmaeQ = QueryBuilder.CompoundOperator(paramQ, Operator.AND, userNameQ);
            
            // Event lookups add a further condition, matchId == "0". That is the matchId
            // AddEventScoreData writes for tournament-keyed entries.
            if (a_dictionary.ContainsKey("eventId")) {
                paramQ = QueryBuilder.Build("matchId", "0", Operator.EQUALS);
                evntpUserNmaeQ = QueryBuilder.CompoundOperator (paramQ, Operator.AND, evntpUserNmaeQ);
            }
            // The NCBGetStorageScores callback is built directly with the token chosen above
            // rather than through GetCallBack.
            m_StorageService.FindDocumentsByQuery(DbName, m_eventCollection,evntpUserNmaeQ, new NCBGetStorageScores(Singleton<NetworkManager>.Instance.NetwokCallToken));
        }
        else
        {
            DebugUtils.LogError("Null argument passed");
        }
    }

    /// <summary>
    /// Both top-score entry points share one body; the key present in the dictionary picks the
    /// token.
    /// </summary>
    public void LoadEventTopScoreDataTournaments(Dictionary<string, object> a_dictionary)
    {
        LoadEventTopScoreDataMatches(a_dictionary);
    }
    public void LoadEventTopScoreDataMatches(Dictionary<string, object> a_dictionary)
    {
        if (a_dictionary != null)
        {
            string key = string.Empty;
            // eventId maps to the GetHighestScoreTournaments token and tournamentId to
            // GetHighestScoreMatches. The searched field is "topScore_" plus the key, for example
            // "topScore_eventId".
            if (a_dictionary.ContainsKey("eventId"))
            {
                key = "eventId";
                Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.GetHighestScoreTournaments;
            }
            else if (a_dictionary.ContainsKey("tournamentId"))
            {
                key = "tournamentId";
                Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.GetHighestScoreMatches;
            }
            m_StorageService.FindDocumentByKeyValue(DbName, m_eventCollection, "topScore_"+key, a_dictionary[key], new NCBGetStorageScores(Singleton<NetworkManager>.Instance.NetwokCallToken));
        }
        else
        {
            DebugUtils.LogError("Null argument passed");
        }
    }
   
    /// <summary>
    /// Upserts the A/B test document on the server and then merges the same JSON into the local
    /// ActiveABTestGm2_&lt;user&gt; file.
    /// </summary>
    public void SaveOrUpdateUserABData(string a_jsonToWrite)
    {
        if ( !Singleton<NetworkManager>.Instance.IsOnline )
        {
            return;
        }

        Singleton<NetworkManager>.Instance.NetwokCallToken
            = NetworkCall.AddOrUpdataUserABTestData;

        m_StorageService.SaveOrUpdateDocumentByKeyValue ( DbName, m_aBTestCollection, m_userIdKey,
		UserManager.Instance.UserName, a_jsonToWrite, GetCallBack( Singleton<NetworkManager>.Instance.NetwokCallToken ) );

        // switchAsPerToken is false, so no local completion handler runs. a_ShouldSyncToServer is
        // true, which raises ShouldSyncToServer.
        SaveOrUpdateDocumentByKeyValueInLocal(DbName, m_aBTestCollection, m_userIdKey, 
		UserManager.Instance.UserName, a_jsonToWrite, false, true);
    }
	
   

    /// <summary>
    /// Fetches the master-table document whose fid is KEY_LATESTDAILYOBJECTIVES.
    /// </summary>
    public void LoadLatestDailyObjectives()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }

        Singleton<NetworkManager>.Instance.NetwokCallToken 
            = NetworkCall.LoadLatestObjectives;

		m_StorageService.FindDocumentByKeyValue( DbName, m_masterTableCollection,
		"fid", KEY_LATESTDAILYOBJECTIVES, GetCallBack( NetworkCall.LoadLatestObjectives ) );

		// The flag is cleared here, right after the request is issued, not in the callback.
		CGameFSM.Instance.m_FetchUpdatedDailyObjectives = false;
    }

    /// <summary>
    /// Generic master-table loader. The caller supplies the fid (typically one of the KEY_*
    /// strings) together with the matching NetworkCall, which selects the callback class.
    /// </summary>
    public void LoadStorageDataFor(NetworkCall a_call, string a_strValue)
    {
		if ( !Singleton<NetworkManager>.Instance.IsOnline ) 
		{
			return;
		}

		Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;
        m_StorageService.FindDocumentByKeyValue( DbName, m_masterTableCollection,
		"fid", a_strValue, GetCallBack( a_call ) );
    }

    /// <summary>
    /// Multi-user overload. It matches documents whose userName is any entry of userID by using the
    /// INLIST operator.
    /// </summary>
    public void LoadTeamInfobyUserID(NetworkCall a_call, string a_strValue, IList<string> userID)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }

        Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;

        Query query = QueryBuilder.Build("userName", userID, Operator.INLIST);
      
        m_StorageService.FindDocumentsByQuery( DbName, playerCurrentTeamForMultiplayer, query, GetCallBack( a_call ) );
    }

	/// <summary>
	/// Single-user overload that looks up one team document by userName.
	/// </summary>
	public void LoadTeamInfobyUserID(NetworkCall a_call, string userID)
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			return;
		}
		
		Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;
		
		m_StorageService.FindDocumentByKeyValue(DbName, playerCurrentTeamForMultiplayer, "userName", userID, GetCallBack(a_call));
	}

    /// <summary>
    /// Finds challenger entries where the caller's key equals value and the leaderboard matches the
    /// current league's leaderboard.
    /// </summary>
    public void LoadChallengersData(NetworkCall a_call, string key, string value)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }

        Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;

        Query challengerQuery = QueryBuilder.Build(key, value, Operator.EQUALS);
        Query leaderboardQuery = QueryBuilder.Build("leaderboard", CCurrentLeagueInformation.Instance.M_leagueLeaderboard, Operator.EQUALS);
        Query eduryType = QueryBuilder.CompoundOperator(challengerQuery, Operator.AND, leaderboardQuery);
        // At most CGameSettings.LeaderboardChallangersMaxRecordToShow records are returned,
        // starting from offset 0.
        m_StorageService.FindDocumentsByQueryWithPaging(DbName, challangersList, eduryType,CGameSettings.LeaderboardChallangersMaxRecordToShow,0, GetCallBack(a_call));
    }
    /// <summary>
    /// Same fid lookup as LoadStorageDataFor, but against the LeagueDetails collection.
    /// </summary>
    public void LoadLeagueData(NetworkCall a_call, string a_strValue)
    {
		if ( !Singleton<NetworkManager>.Instance.IsOnline ) 
		{
			return;
		}

		Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;
        m_StorageService.FindDocumentByKeyValue( DbName, m_leagueCollection,
		"fid", a_strValue, GetCallBack( a_call ) );

    }
    /// <summary>
    /// Same fid lookup, but against the Config collection.
    /// </summary>
    public void LoadDataFromConfig(NetworkCall a_call, string a_strValue)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }

        Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;
        m_StorageService.FindDocumentByKeyValue(DbName, m_configCollection,
        "fid", a_strValue, GetCallBack(a_call));

    }

    /// <summary>
    /// Upserts the player's team document on the caller's key/value pair, with no connectivity
    /// check before using the service.
    /// </summary>
    public void SaveOrUpdateMyTeam(string json, string key, string value)
    {
        m_StorageService.SaveOrUpdateDocumentByKeyValue(DbName, playerCurrentTeamForMultiplayer, key, value, json, GetCallBack(NetworkCall.SaveOrUpdateMyTeamInfo));
        
    }
    /// <summary>
    /// InsertJSONDocument adds a new document on each call rather than updating an existing one.
    /// </summary>
    public void saveChallangersDataOnServer(string json)
    {
        m_StorageService.InsertJSONDocument(DbName, challangersList, json, GetCallBack(NetworkCall.SaveChallangedPlayerData));
    }

    public void LoadStorageDataForXML(NetworkCall a_call, string a_strValue)
    {
		if ( !Singleton<NetworkManager>.Instance.IsOnline ) 
		{
			return;
		}

		Singleton<NetworkManager>.Instance.NetwokCallToken = a_call;
        
        Debug.Log("m_dbName:" + m_dbName + ",m_masterTableCollection:" + m_masterTableCollection);

        Debug.Log("m_dbName:" + m_dbName + ",m_masterTableCollection:" + m_masterTableCollection);
    }

	/// <summary>
	/// Saves the events profile as {uid, evnt}, but only when the user is both online and logged
	/// in.
	/// </summary>
	public void SaveOrUpdateUserDataForEvents()
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			DebugUtils.Log("SaveOrUpdateUserDataForEvents:: USER NOT ONLINE, NOT SAVING ", 1, DebugCategory.EVENTS	) ;
            return;
		}
		if(!UserManager.Instance.IsLoggedin)
		{
			DebugUtils.Log("SaveOrUpdateUserDataForEvents:: USER NOT LOGGED IN, NOT SAVING ", 1, DebugCategory.EVENTS	) ;
            return;
		}

		String eventInfoToSend;
		// If serialization fails, the error is logged and nothing is sent; the shared token is
		// left untouched.
		try {
			eventInfoToSend = MBSingleton<CEventsManager>.Instance.ObjectToJsonUserProfile ();
		} catch ( Exception e ) {
			UnityEngine.Debug.LogError( "SaveOrUpdateUserDataForEvents::"+e.Message+e.StackTrace);
			return;
		}
		Singleton<NetworkManager>.Instance.NetwokCallToken 
			= NetworkCall.AddOrUpdataUserDataForEvents;
		
		// The document is upserted by uid, so each player keeps one events document.
		Dictionary<string,object> eventsUserData = new Dictionary<string,object>();
		eventsUserData.Add(m_userIdKey,UserManager.Instance.UserName);
		eventsUserData.Add(m_userEventsDataKey,eventInfoToSend);
		
		m_StorageService.SaveOrUpdateDocumentByKeyValue( DbName, m_EventsUserDataCollection,
			m_userIdKey, UserManager.Instance.UserName,eventsUserData,
			GetCallBack( Singleton<NetworkManager>.Instance.NetwokCallToken ) );
	}


	
	/// <summary>
	/// Each supported option sets its token and then looks up this user's document by uid in its
	/// collection. Any other LoadUpdateNetworkCall value does nothing.
	/// </summary>
	public void LoadData(LoadUpdateNetworkCall a_loadUpdateNetworkCall)
	{
		DebugUtils.Log ( "LoadData called" );
		switch (a_loadUpdateNetworkCall)
		{
			case LoadUpdateNetworkCall.LoadInventory:
			{
				Singleton<NetworkManager>.Instance.NetwokCallToken 
				= NetworkCall.LoadUserInventory;

				DebugUtils.Log ("LoadUpdateNetworkCall.LoadInventory Called!!!!", 3, DebugCategory.USER3);
				m_StorageService.FindDocumentByKeyValue(DbName, m_userInventoryCollection, m_userIdKey, 
				          UserManager.Instance.UserName, GetCallBack(NetworkCall.LoadUserInventory));
				break;
			}
		
			case LoadUpdateNetworkCall.LoadUserData:
			{
				DebugUtils.Log ("LoadUpdateNetworkCall.LoadUserData Called!!!!", 3, DebugCategory.USER3);
				Singleton<NetworkManager>.Instance.NetwokCallToken 
				= NetworkCall.LoadGameSpecificUserData;
			
				m_StorageService.FindDocumentByKeyValue(
									DbName, m_GameSpecificUserDataCollection, m_userIdKey, 
									UserManager.Instance.UserName,
									GetCallBack(NetworkCall.LoadGameSpecificUserData));
					break;
				}
            // Both events options read the same collection; only the token and the callback's
            // NetworkCall differ.
            case LoadUpdateNetworkCall.LoadUserEventsData:
                {
                    DebugUtils.Log("LoadUpdateNetworkCall.LoadUserData Called!!!!", 3, DebugCategory.USER3);
                    Singleton<NetworkManager>.Instance.NetwokCallToken
                        = NetworkCall.LoadUserEventsData;

                    m_StorageService.FindDocumentByKeyValue(
                                        DbName, m_EventsUserDataCollection, m_userIdKey,
                                        UserManager.Instance.UserName,
                                        GetCallBack(NetworkCall.LoadUserEventsData));
                    break;
                }
            case LoadUpdateNetworkCall.LoadUserEventsDataOnly:
                {
                    DebugUtils.Log("LoadUpdateNetworkCall.LoadUserDataOnly Called!!!!", 3, DebugCategory.USER3);
                    Singleton<NetworkManager>.Instance.NetwokCallToken
                        = NetworkCall.LoadUserEventsDataOnly;

                    m_StorageService.FindDocumentByKeyValue(
                                        DbName, m_EventsUserDataCollection, m_userIdKey,
                                        UserManager.Instance.UserName,
                                        GetCallBack(NetworkCall.LoadUserEventsDataOnly));
                    break;
                }
            
        }
    }
	
	/// <summary>
	/// Id of the DRM document that UpdateDRMUIDData writes to. Something outside these methods must
	/// set it first.
	/// </summary>
	public string DRMDocId
	{
	    get
	    {
		    return m_drmDocId;
	    }
	    set
	    {
		    m_drmDocId = value;
	    }
	}
		/// <summary>
		/// Looks up a DRMKeysCollection document whose fid equals the given key.
		/// </summary>
		public void LoadDRMUIDData(string UserKey)
	{
		DebugUtils.Log ("Load DRMUIDData Called", 3, DebugCategory.ALL);

		Singleton<NetworkManager>.Instance.NetwokCallToken 
		= NetworkCall.LoadDRMUIDData;

		m_StorageService.FindDocumentByKeyValue(
        DbName, "DRMKeysCollection", "fid", 
        UserKey,GetCallBack(NetworkCall.LoadDRMUIDData));
	}

	/// <summary>
	/// Sets "val" to "1" on the DRMDocId document through a partial key update.
	/// </summary>
	public void UpdateDRMUIDData()
	{
		DebugUtils.Log ("Load DRMUIDData Called", 3, DebugCategory.ALL);
		
        Singleton<NetworkManager>.Instance.NetwokCallToken
            = NetworkCall.UpdateDRMUIDData;

        Dictionary<String, String> jsonData = new Dictionary<String, String>();

        jsonData.Add("val", "1");

        String jsonToSend = CUtilities.DictionaryToJson(jsonData);

		m_StorageService.AddOrUpdateKeys(
			DbName, "DRMKeysCollection", DRMDocId, 
			jsonToSend,GetCallBack(NetworkCall.UpdateDRMUIDData));
	}
	
	/// <summary>
	/// Creates the default data on server.
	/// </summary>
	public void CreateDefaultData(LoadUpdateNetworkCall a_LoadUpdateNetworkCall)
	{
		// A PC build only sets the token that matches the request and returns; no data is built,
		// sent or saved.
		if ( CDebugSettings.Instance.RunningForPCBuild )
		{
            if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateInventoryAndUserProfile)
			{
					Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.CreateUserInventory;
			}
            else if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateUserData)
			{
				Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.CreateUserData;
			}
			
			return;
		}
		
        // Offline, the loss-of-connectivity popup is shown and nothing is created.
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            CGameFSM.Instance.SetGenericPopupForLossOfInternetConnectivity();
            return;
        }

		// uid is added first, so both kinds of new document carry the owner's name.
		Dictionary<String, String> jsonData = new Dictionary<String, String>();
		jsonData.Add(m_userIdKey, UserManager.Instance.UserName);

        switch (a_LoadUpdateNetworkCall)
		{		
			case LoadUpdateNetworkCall.CreateInventoryAndUserProfile:
			{
				// The inventory is reset to its new-user state before it is serialized, so the
				// document holds fresh values.
				CUserInventory.Instance.InitializeNewInventory();

				jsonData.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
				jsonData.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
					break;
				}
				
			case LoadUpdateNetworkCall.CreateUserData:
			{
					
					DebugUtils.Log ( "Creating UserData...", 3, DebugCategory.ALL);
					
					jsonData.Add(m_userProfileKeyRC, CUserProfileRC.Instance.RCProfileData.GetString());
                       
					// Default daily objectives are created before the objective data is serialized
					// just below.
					CUserProfileRC.Instance.UserObjectivesData.CreateDefaultDailyObjective();
                    jsonData.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
                    jsonData.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
					jsonData.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());

					jsonData.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());  
					jsonData.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());  
					jsonData.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString());            

					// For example, team 3, 5 matches played, 1 cup won and not purchased gives
					// "3,5,0,0,1,False".
					jsonData.Add(m_userWorldCup_infoKey, CGameFSM.Instance.WorldCup_PlayerTeamID.ToString() + "," +
                        CGameFSM.Instance.m_UserNoOfMatchecsPlayed + ",0,0," +
                        CGameFSM.Instance.m_NoOfWorldCupWon + "," +
                        CGameFSM.Instance.m_IsWorldCupPurchased);
					jsonData.Add(m_userWorldCupGroupStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupGroupStageTeamObjectToCSVJSON());  
					jsonData.Add(m_userWorldCupQualifierStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupQualifiersTeamObjectToCSVJSON());  
					jsonData.Add(m_userWorldCupSemifinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupSemiFinalsTeamObjectToCSVJSON());  
					jsonData.Add(m_userWorldCupFinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupFinalsTeamObjectToCSVJSON()); 

					jsonData.Add(m_userRemoveAds_infoKey, CGameFSM.Instance.m_IsRemoveAdPurchased.ToString());
                    jsonData.Add(m_userOnlyBatting_infoKey, CGameFSM.Instance.m_IsOnlyBattingPurchased.ToString());
                    jsonData.Add(m_userOnlyBattingLevel_infoKey, CGameFSM.Instance.m_OnlyBattingLevel.ToString());
                    jsonData.Add(m_userPlayerCountryLevel_infoKey, CGameFSM.Instance.m_PlayerCountryLevel.ToString());

                    jsonData.Add(m_QuickMatchOver_2_infoKey, CGameFSM.Instance.m_QuickMatch_Over_2.ToString());
                    jsonData.Add(m_QuickMatchOver_5_infoKey, CGameFSM.Instance.m_QuickMatch_Over_5.ToString());
                    jsonData.Add(m_QuickMatchOver_20_infoKey, CGameFSM.Instance.m_QuickMatch_Over_20.ToString());

                    // Values come from PlayerPrefs when present; otherwise encoded defaults are
                    // used.
                    jsonData.Add(m_MultiplayerLeagueMatchCountKey, PlayerPrefs.GetString(m_MultiplayerLeagueMatchCountKey, CMultiplayerPage.getEncodedInt(0)));						
					jsonData.Add(m_MultiplayerLeagueRewardKey, PlayerPrefs.GetString(m_MultiplayerLeagueRewardKey, CCurrentLeagueInformation.Instance
 				        .getEncodedString(CCurrentLeagueInformation.m_previousLeaderboardDeafuleValue)));	

                    break;
			}
		}
		
		
		String jsonToSend = CUtilities.DictionaryToJson(jsonData);
		
        // The token is set again just before sending, so it matches the callback passed with the
        // request.
        if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateInventoryAndUserProfile)
			{
					Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.CreateUserInventory;
			}
        else if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateUserData)
			{
				Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.CreateUserData;
			}
			
		
		
            		
        // In local-only mode, a counter of new user files created is kept in PlayerPrefs.
        if (CDebugSettings.Instance.m_bLoadOnlyFromLocal)
        {
            PlayerPrefs.SetInt("NewUserFileCreated", PlayerPrefs.GetInt("NewUserFileCreated", 0) + 1);
        }

        // The server upsert is followed by a local write with switchAsPerToken false and sync
        // false, so only the file is updated; completion comes from the server callback.
        if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateInventoryAndUserProfile)
		{
			
				m_StorageService.SaveOrUpdateDocumentByKeyValue(DbName, m_userInventoryCollection, m_userIdKey, 
				           UserManager.Instance.UserName, jsonToSend, GetCallBack(NetworkCall.CreateUserInventory));

				SaveOrUpdateDocumentByKeyValueInLocal(DbName, m_userInventoryCollection, m_userIdKey, 
				                                      UserManager.Instance.UserName, jsonToSend, false, false);
		}
        else if (a_LoadUpdateNetworkCall == LoadUpdateNetworkCall.CreateUserData)
		{
            // This runs after jsonToSend has been built, so any profile change it makes is not
            // part of this payload.
            if (PlayerPrefs.GetInt("ftueFirstPartComplete", 0) == 1)
            {
                CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, false);
            }
				m_StorageService.SaveOrUpdateDocumentByKeyValue(DbName, m_GameSpecificUserDataCollection, m_userIdKey, 
				           UserManager.Instance.UserName, jsonToSend, GetCallBack(NetworkCall.CreateUserData));
				
				SaveOrUpdateDocumentByKeyValueInLocal(DbName, m_GameSpecificUserDataCollection, m_userIdKey, 
				                                      UserManager.Instance.UserName, jsonToSend, false, false);
		}
    }

    #region New Update Functions

    /// <summary>
    /// Sends a partial update of the inventory document containing only the fields picked by
    /// a_eUpdateCall.
    /// </summary>
    public void UpdateCommonCollection(LoadUpdateNetworkCall a_eUpdateCall)
    {
        // While the FTUE is on ResultPageDetails, the whole update is skipped, including the token
        // change.
        if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
        {
            return;
        }

        Singleton<NetworkManager>.Instance.NetwokCallToken
            = NetworkCall.UpdateUserData;

        Dictionary<string, string> jsonData = new Dictionary<string, string>();

        switch (a_eUpdateCall)
        {
            case LoadUpdateNetworkCall.UpdateInventory:
            {
                    jsonData.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserProfile:
            {
				jsonData.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
                break;
            }
            case LoadUpdateNetworkCall.UpdateInventoryAndUserProfile:
            {
                jsonData.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
				jsonData.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
                break;
            }
            case LoadUpdateNetworkCall.UpdateUserMail:
            {
                jsonData.Add(m_userMailKey, CUserInventory.Instance.PendingGiftCards.GetString());
                break;
            }
            case LoadUpdateNetworkCall.UpdateUserMailInventoryProfile:
            {
                jsonData.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
				jsonData.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
                jsonData.Add(m_userMailKey, CUserInventory.Instance.PendingGiftCards.GetString());
                break;
            }
            case LoadUpdateNetworkCall.UpdateUserSales:
            {
                    jsonData.Add(m_userSalesKey, CUserInventory.Instance.OfferDataSales.GetString());
                break;
            }
        }

        // Only the keys for the chosen case are serialized. For example, UpdateUserMail produces
        // just {"pendingGiftCard": ...}.
        String jsonToSend = CUtilities.DictionaryToJson(jsonData);

        // On PC or in local-only mode, the data is merged into the UserData file with dispatch on.
        // That runs the local UpdateUserData handler, which ends in PostUserProfileDataRC.
        if ( CDebugSettings.Instance.RunningForPCBuild || CDebugSettings.Instance.m_bLoadOnlyFromLocal)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken
                = NetworkCall.UpdateUserData;

            SaveOrUpdateDocumentByKeyValueInLocal(DbName, m_userInventoryCollection, m_userIdKey,
                                                  UserManager.Instance.UserName, jsonToSend, true, true);
            return;
        }

        // Without a known inventory document id, nothing is sent. AddOrUpdateKeys changes only the
        // listed keys on the existing document.
        if (m_inventoryDocId != string.Empty)
        {
            m_StorageService.AddOrUpdateKeys(DbName, m_userInventoryCollection, m_inventoryDocId, jsonToSend,
                                             GetCallBack(NetworkCall.UpdateUserData));
        }
    }

    /// <summary>
    /// Re-sends inv and pro1 from CUserInventory. Completion runs PostEconnomyValuesSavedToProfile,
    /// locally in local modes and otherwise through the ReUpdateNewUserData callback.
    /// </summary>
    public void UpdateNewUserData_ReInitFromEconomy()
    {
        Dictionary<string, string> jsonData = new Dictionary<string, string>();

        Singleton<NetworkManager>.Instance.NetwokCallToken
            = NetworkCall.ReUpdateNewUserData;

        // Both the inventory and the profile are always included, whatever changed.
        jsonData.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
		jsonData.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());

        String jsonToSend = CUtilities.DictionaryToJson(jsonData);

        if (CDebugSettings.Instance.m_bLoadOnlyFromLocal || CDebugSettings.Instance.RunningForPCBuild)
        {
            Singleton<NetworkManager>.Instance.NetwokCallToken
                = NetworkCall.ReUpdateNewUserData;

            SaveOrUpdateDocumentByKeyValueInLocal(DbName, m_userInventoryCollection, m_userIdKey,
                                                  UserManager.Instance.UserName, jsonToSend, true, true);
            return;
        }

        m_StorageService.AddOrUpdateKeys(
            DbName, m_userInventoryCollection, m_inventoryDocId, jsonToSend,
            GetCallBack(NetworkCall.ReUpdateNewUserData));
    }

    /// <summary>
    /// Builds a partial game-specific payload selected by a_eUpdateCall. a_ShallChangeState decides
    /// whether the local save runs the UpdateUserData handlers afterwards.
    /// </summary>
    public void UpdateGameCollection(LoadUpdateNetworkCall a_eUpdateCall, bool a_ShallChangeState = true)
    {
        DebugUtils.Log("UpdateGameCollection : a_eUpdateCall = " + a_eUpdateCall + " : a_ShallChangeState = " + a_ShallChangeState);

        Singleton<NetworkManager>.Instance.NetwokCallToken
            = NetworkCall.UpdateUserData;

        Dictionary<string, string> jsonData = new Dictionary<string, string>();

        switch (a_eUpdateCall)
        {
            case LoadUpdateNetworkCall.UpdateUserDailyObjectives:
                {
                    jsonData.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
                    break;
                }
            // This case adds nothing. The payload stays empty, and the local save then returns
            // before writing.
            case LoadUpdateNetworkCall.UpdateUserProfile:
                {
                    DebugUtils.Error("Do nont use this table to store user profile");
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserProfileForRC:
                {
                    jsonData.Add(m_userProfileKeyRC, CUserProfileRC.Instance.RCProfileData.GetString());
                    jsonData.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
                    jsonData.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
                    jsonData.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());
                    jsonData.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());
                    jsonData.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());  
                    jsonData.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserAchivementRC:
                {
                    jsonData.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserLocalStoageRC:
                {
                    jsonData.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserWorldTourDataRC:
                {
                    // Only the world-tour case checks for null data; the other cases read
                    // WorldTourData and WorldCupData directly.
                    if (CGameFSM.Instance.WorldTourData != null)
                    {
                        if (CGameFSM.Instance.WorldTourData.Tour != null)
                        {
                            jsonData.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());  
                            jsonData.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());  
                            jsonData.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString());
                        }
                        else
                        {
                            DebugUtils.Log("THE WORLD TOUR DATA [TOUR] IS NULL !!!");
                        }
                    }
                    else
                    {
                        DebugUtils.Log("THE WORLD TOUR DATA IS NULL !!!");
                    }
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC:
                {
                    DebugUtils.Log("Updating User WorldCup Data RC......", 3, DebugCategory.USER1);
                    jsonData.Add(m_userProfileKeyRC, CUserProfileRC.Instance.RCProfileData.GetString());
                    jsonData.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
                    jsonData.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
                    jsonData.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());

                    jsonData.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());  
                    jsonData.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());  
                    jsonData.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString()); 

                    jsonData.Add(m_userWorldCup_infoKey, CGameFSM.Instance.WorldCup_PlayerTeamID.ToString() + "," +
                        CGameFSM.Instance.m_UserNoOfMatchecsPlayed + ",0,0," +
                        CGameFSM.Instance.m_NoOfWorldCupWon + "," +
                        CGameFSM.Instance.m_IsWorldCupPurchased);
					jsonData.Add(m_userWorldCupGroupStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupGroupStageTeamObjectToCSVJSON());  
					jsonData.Add(m_userWorldCupQualifierStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupQualifiersTeamObjectToCSVJSON());  
					jsonData.Add(m_userWorldCupSemifinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupSemiFinalsTeamObjectToCSVJSON());  
					jsonData.Add(m_userWorldCupFinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupFinalsTeamObjectToCSVJSON());                                    
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserRemoveAd:
                {
                    jsonData.Add(m_userRemoveAds_infoKey, CGameFSM.Instance.m_IsRemoveAdPurchased.ToString());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserOnlyBattingMode:
                {
                    jsonData.Add(m_userOnlyBatting_infoKey, CGameFSM.Instance.m_IsOnlyBattingPurchased.ToString());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserPlayerCountryLevel:
                {
                    jsonData.Add(m_userPlayerCountryLevel_infoKey, CGameFSM.Instance.m_PlayerCountryLevel.ToString());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserOnlyBattingLevel:
                {
                    // PlayerPrefs.GetInt returns 0 when the key is missing, so a missing value is
                    // saved as "0".
                    jsonData.Add(m_userOnlyBattingLevel_infoKey, PlayerPrefs.GetInt("OnlyBattingLevel").ToString());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_2:
                {
                    jsonData.Add(m_QuickMatchOver_2_infoKey, PlayerPrefs.GetInt("QuickMatchMode_2").ToString());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_5:
                {
                    jsonData.Add(m_QuickMatchOver_5_infoKey, PlayerPrefs.GetInt("QuickMatchMode_5").ToString());
                    break;
                }
            case LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_20:
                {
                    jsonData.Add(m_QuickMatchOver_20_infoKey, PlayerPrefs.GetInt("QuickMatchMode_20").ToString());
                    break;
                }

	        case LoadUpdateNetworkCall.UpdateUserMultiplayerMatchCount:
            {
				jsonData.Add(m_MultiplayerLeagueMatchCountKey, PlayerPrefs.GetString(m_MultiplayerLeagueMatchCountKey, CMultiplayerPage.getEncodedInt(0)));
                break;
            }
			case LoadUpdateNetworkCall.UpdateMultiplayerRewardLeague:
            {
                jsonData.Add(m_MultiplayerLeagueRewardKey, PlayerPrefs.GetString(m_MultiplayerLeagueRewardKey, CCurrentLeagueInformation.Instance
 				        .getEncodedString(CCurrentLeagueInformation.m_previousLeaderboardDeafuleValue)));	

                break;
            }
	    }
        {
            // jsonToSend stays empty when no case added a key.
            String jsonToSend = string.Empty;

            if (jsonData.Count > 0)
            {
                jsonToSend = CUtilities.DictionaryToJson(jsonData);
            }

            // In local-only mode, the payload is merged into the game-specific file, and
            // a_ShallChangeState becomes switchAsPerToken.
            if (CDebugSettings.Instance.m_bLoadOnlyFromLocal)
            {
                Singleton<NetworkManager>.Instance.NetwokCallToken
                    = NetworkCall.UpdateUserData;

                SaveOrUpdateDocumentByKeyValueInLocal(DbName, m_GameSpecificUserDataCollection, m_userIdKey,
                                                      UserManager.Instance.UserName, jsonToSend, a_ShallChangeState);
                return;
            }
        }
    }
    #endregion

    #region Sync to Server

    /// <summary>
    /// Pushes the full inventory document, with uid, inv, pro1, pendingGiftCard and sales, and
    /// completes through the SyncUserProfile callback.
    /// </summary>
    public void StartSyncToServer(string UserSaveFileString)
    {
        SyncToServerInProgress = true;

        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }

        if (UserManager.Instance.IsLoggedin)
        {
            // The score is saved first, but only for logged-in users.
            Singleton<ScoreManager>.Instance.SaveScore();
        }

        JSON jsonObj = new JSON(UserSaveFileString);

        DebugUtils.Log("SyncToServer Started.....", 3, DebugCategory.ALL);


        // Unlike UpdateCommonCollection, this upserts by uid, so it does not depend on a known
        // document id.
        Dictionary<string, string> jsonData = new Dictionary<string, string>();

        jsonData.Add(m_userIdKey, UserManager.Instance.UserName);

        jsonData.Add(m_userInventoryKey, CUserInventory.Instance.GetString());
		jsonData.Add(m_userProfileKey, CUserInventory.Instance.UserProfile.GetString());
        jsonData.Add(m_userMailKey, CUserInventory.Instance.PendingGiftCards.GetString());
        jsonData.Add(m_userSalesKey, CUserInventory.Instance.OfferDataSales.GetString());
        String jsonToSend = CUtilities.DictionaryToJson(jsonData);

        m_StorageService.SaveOrUpdateDocumentByKeyValue(DbName, m_userInventoryCollection, m_userIdKey,
            UserManager.Instance.UserName, jsonToSend, GetCallBack(NetworkCall.SyncUserProfile));

    }

    /// <summary>
    /// Pushes the full game-specific document with the same keys CreateDefaultData writes for new
    /// user data. It completes through the SyncUserData callback.
    /// </summary>
    public void SynGameCollectionToServer()
    {
        DebugUtils.Log("SynGameCollectionToServer Started.....", 3, DebugCategory.ALL);
        Dictionary<string, string> jsonData = new Dictionary<string, string>();

        jsonData.Add(m_userIdKey, UserManager.Instance.UserName);

        jsonData.Add(m_userProfileKeyRC, CUserProfileRC.Instance.RCProfileData.GetString());
        jsonData.Add(m_userDaliyObjective, CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveObjectToCSVJSON());
        jsonData.Add(m_userStorageRC, CUserProfileRC.Instance.UserObjectivesData.LocalStorageObjectToCSVJSON());
        jsonData.Add(KEY_ACHIEVEMENT_VERSION, CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());
        jsonData.Add(m_userSeasonKey, CGameFSM.Instance.WorldTourData.Tour.GetSeasonString());  
        jsonData.Add(m_userFixtureKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureString());  
        jsonData.Add(m_userFixtureTeamKey, CGameFSM.Instance.WorldTourData.Tour.GetFixtureTeamString());
        jsonData.Add(m_userWorldCup_infoKey, CGameFSM.Instance.WorldCup_PlayerTeamID.ToString() + "," +
            CGameFSM.Instance.m_UserNoOfMatchecsPlayed + ",0,0," +
            CGameFSM.Instance.m_NoOfWorldCupWon + "," +
            CGameFSM.Instance.m_IsWorldCupPurchased);
		jsonData.Add(m_userWorldCupGroupStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupGroupStageTeamObjectToCSVJSON());  
		jsonData.Add(m_userWorldCupQualifierStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupQualifiersTeamObjectToCSVJSON());  
		jsonData.Add(m_userWorldCupSemifinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupSemiFinalsTeamObjectToCSVJSON());  
		jsonData.Add(m_userWorldCupFinalStageKey, CGameFSM.Instance.WorldCupData.Tour.WorldCupFinalsTeamObjectToCSVJSON()); 
        jsonData.Add(m_userRemoveAds_infoKey, CGameFSM.Instance.m_IsRemoveAdPurchased.ToString());
        jsonData.Add(m_userOnlyBatting_infoKey, CGameFSM.Instance.m_IsOnlyBattingPurchased.ToString());
        jsonData.Add(m_userOnlyBattingLevel_infoKey, CGameFSM.Instance.m_OnlyBattingLevel.ToString());
        jsonData.Add(m_userPlayerCountryLevel_infoKey, CGameFSM.Instance.m_PlayerCountryLevel.ToString());
        jsonData.Add(m_QuickMatchOver_2_infoKey, CGameFSM.Instance.m_QuickMatch_Over_2.ToString());
        jsonData.Add(m_QuickMatchOver_5_infoKey, CGameFSM.Instance.m_QuickMatch_Over_5.ToString());
        jsonData.Add(m_QuickMatchOver_20_infoKey, CGameFSM.Instance.m_QuickMatch_Over_20.ToString());
		
		jsonData.Add(m_MultiplayerLeagueMatchCountKey, PlayerPrefs.GetString(m_MultiplayerLeagueMatchCountKey, CMultiplayerPage.getEncodedInt(0)));
		jsonData.Add(m_MultiplayerLeagueRewardKey, PlayerPrefs.GetString(m_MultiplayerLeagueRewardKey,
             CCurrentLeagueInformation.Instance.getEncodedString(CCurrentLeagueInformation.m_previousLeaderboardDeafuleValue)));	

        String jsonToSend = CUtilities.DictionaryToJson(jsonData);

        m_StorageService.SaveOrUpdateDocumentByKeyValue(DbName, m_GameSpecificUserDataCollection, m_userIdKey,
            UserManager.Instance.UserName, jsonToSend, GetCallBack(NetworkCall.SyncUserData));
    }

    /// <summary>
    /// For a logged-in user, requests the inventory document by uid and completes through the
    /// SyncUserProfileFromServer callback. Offline, it only logs.
    /// </summary>
    public void StartSyncFromServer()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            DebugUtils.Log("Trying to sync from server, But we are offline here...", 3, DebugCategory.ALL);
            return;
        }

        if (UserManager.Instance.IsLoggedin)
        {
            DebugUtils.Log("Sync From Server Started....");

            m_StorageService.FindDocumentByKeyValue(DbName, m_userInventoryCollection, m_userIdKey,
                       UserManager.Instance.UserName, GetCallBack(NetworkCall.SyncUserProfileFromServer));
        }
    }
    /// <summary>
    /// For a logged-in user, requests the game-specific document by uid and completes through
    /// SyncUserDataFromServer; it has no connectivity check.
    /// </summary>
    public void SyncGameCollectionFromServer()
    {
        if (UserManager.Instance.IsLoggedin)
        {
            DebugUtils.Log("Syncing...GameSpecificData from Server...");

            m_StorageService.FindDocumentByKeyValue(DbName, m_GameSpecificUserDataCollection, m_userIdKey,
                                                    UserManager.Instance.UserName,
                                                    GetCallBack(NetworkCall.SyncUserDataFromServer));
        }
    }

    #endregion

    #endregion

    #endregion

    #region Public Callbacks
    /// <summary>
    /// This Function is called when a successful response is sent back by the Storage service
    /// </summary>
    /// <param name="obj">
    /// This is de-serialized and shall be casted to received object.
    /// </param>
    public void OnSuccess(System.Object obj) 
    {
        // Records the response and clears the in-app flag. Per-call handling lives in the callback
        // objects, not here.
        DebugUtils.Log("OnSuccess : NetwokCallToken = " + Singleton<NetworkManager>.Instance.NetwokCallToken.ToString(), 7, DebugCategory.ALL);
		result = obj.ToString();

        IsStoringInAppPurcahseData = false;

        // For Storage responses, the document list is read and the current token is logged.
        if (obj is Storage)
        {
            Storage storage = (Storage)obj;
            IList<Storage.JSONDocument> jsonDocList = storage.GetJsonDocList();
            DebugUtils.Log(  Singleton<NetworkManager>.Instance.NetwokCallToken.ToString(), 2, DebugCategory.ALL );
        }
    }

    /// <summary>
    /// Shows an error popup with a support message, appending the current transaction id when
    /// CInAppManager and the id exist, and hides the cancel button.
    /// </summary>
    void InAppServerSaveFailedPopup(CUIPage a_page)
    {
        String message = "Kindly contact our support team at support@support-team.example. Your transaction id is: ";

        if (CInAppManager.Instance != null)
        {
            if (CInAppManager.Instance.CurrentTransactionId != null)
            {
                message += CInAppManager.Instance.CurrentTransactionId;
            }
        }

        (a_page as CGenericPopupPage).ShowPopUp(message, CGenericPopupPage.eMessageType.Error, "In-App Failure");
        (a_page as CGenericPopupPage).m_CancleButton.SetActive(false);
    }

    /// <summary>
    /// This Function is called when a app42 exception is caught by the Storage service
    /// </summary>
    /// <param name="exception">
    /// This is thrown when any error response is received.
    /// .
    /// </param>
    public void OnException(Exception e) 
    {       
		// Stores the exception text before the error code is read and the token is cleared.
		result = e.ToString();

        App42Exception ex = ( App42Exception ) e;
		int appErrorCode = ex.GetAppErrorCode ();

        DebugUtils.Log("NetworkManager.Instance.NetwokCallToken = " + Singleton<NetworkManager>.Instance.NetwokCallToken +
            " : IsStoringInAppPurcahseData = " + IsStoringInAppPurcahseData, 7, DebugCategory.ALL);

        // A failed in-app purchase save shows the purchase-failure popup, clears the token and
        // skips the rest of this method.
        if (IsStoringInAppPurcahseData)
        {
            string[] as_multiChoices 
                = { "OK"};
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, InAppServerSaveFailedPopup);
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
            return;
        }

		// Account, login and master-data calls show the network error popup with the error code
		// and token. Every other call is only logged.
		switch (Singleton<NetworkManager>.Instance.NetwokCallToken)
        {
			case NetworkCall.RegisterUser :
			case NetworkCall.LoginUser :
			case NetworkCall.RequestResetPassword :
			case NetworkCall.ChangePassword :
			case NetworkCall.Logout :
			case NetworkCall.AddOrUpdateFacebookIdLink :
			case NetworkCall.GetShephertzId :
			case NetworkCall.GetFacebookIds :
			case NetworkCall.LoadMasterTableData :
			case NetworkCall.LoadDailyObjectiveMasterData :
			case NetworkCall.LoadAssetBundle :
			{
				CGameFSM.Instance.NetworkErrorPopup ( "StorageManager failed to load, Exception: "+appErrorCode
                    + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken );
				break;
			}
			default :
			{
				DebugUtils.Log("Else -> NetworkManager.Instance.NetwokCallToken: " + Singleton<NetworkManager>.Instance.NetwokCallToken, 4, DebugCategory.ALL);
				break;
			}
		}

		// The token is reset on every handled failure, so the next request starts from None.
		Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        if (appErrorCode == 0)
        {
            Debug.LogError(" appErrorCode  " + appErrorCode + " Why -> " + ex.Message);
            return;
        }
        DebugUtils.Log("NetworkManager.Instance.NetwokCallToken", 4, DebugCategory.ALL);
    }
    #endregion

    #region Sync Data

    /// <summary>
    /// True when the local UserData file for the last logged-in user exists.
    /// </summary>
    public bool UserDataExists()
    {
        String SaveFilePath = string.Empty;
        SaveFilePath = Application.persistentDataPath + "/" + "UserData_" + CGameFSM.Instance.LastLoggedInUser;

        return File.Exists(SaveFilePath);
    }

    /// <summary>
    /// Returns the local UserData file's text, or an empty string when the file is missing. The
    /// directory listing is only logged.
    /// </summary>
    public String ReadFromUserData()
    {
        string[] s_FileListInPersistentDataPath = Directory.GetFiles(Application.persistentDataPath);
        foreach (var a_File in s_FileListInPersistentDataPath)
        {
            DebugUtils.Log("a_FileListInPersistentDataPath : a_File = " + a_File);
        }
        String SaveFilePath = string.Empty;
        SaveFilePath = Application.persistentDataPath + "/" + "UserData_" + CGameFSM.Instance.LastLoggedInUser;

        if (File.Exists(SaveFilePath))
        {
            string SaveFileString = File.ReadAllText(SaveFilePath);
            DebugUtils.Log("UserData -> " + SaveFileString, 3, DebugCategory.ALL);
            return SaveFileString;
        }
        else
        {
            DebugUtils.Log("UserData Missing", 3, DebugCategory.ALL);
            return string.Empty;
        }
    }

    /// <summary>
    /// Returns the local game-specific file's text, or an empty string when it is missing.
    /// </summary>
    public String ReadFromGameSpecificData()
    {
        String SaveFilePath = string.Empty;
        SaveFilePath = Application.persistentDataPath + "/" + "UserProfileProCricket_" + CGameFSM.Instance.LastLoggedInUser;

        if (File.Exists(SaveFilePath))
        {
            string SaveFileString = File.ReadAllText(SaveFilePath);
            DebugUtils.Log("UserProfileProCricket -> " + SaveFileString, 3, DebugCategory.ALL);
            return SaveFileString;
        }
        else
        {
            DebugUtils.Log("UserProfileProCricket Missing : SaveFilePath = " + SaveFilePath, 3, DebugCategory.ALL);
            return string.Empty;
        }
    }


    /// <summary>
    /// The Local and Server pairs are filled only when IsChanged is true. Otherwise every number
    /// stays 0 and both tutorial strings stay empty.
    /// </summary>
    public class DataCompareResult
    {
        public int GoldLocal;
        public int SilverLocal;
        public long InventoryLocal;
        public int InvSlotLocal;
        public int ExpLocal;
        public string TutorialCompleteLocal = string.Empty;
        public int WCNoMatchesPlayedLocal;
        public int WTNoMatchesWonLocal;
        public int WTNoMatchesLostLocal;
        public int WTNoMatchesDrawLocal;
        public int GoldServer;
        public int SilverServer;
        public long InventoryServer;
        public int InvSlotServer;
        public int ExpServer;
        public string TutorialCompleteServer = string.Empty;
        public int WCNoMatchesPlayedServer;
        public int WTNoMatchesWonServer;
        public int WTNoMatchesLostServer;
        public int WTNoMatchesDrawServer;

        public bool IsChanged;
    }

    /// <summary>
    /// Compares the local files against the server responses that CGameFSM saved during load.
    /// </summary>
    public DataCompareResult CompareLocalAndServerData()
    {
        return CompareLocalAndServerData(ReadFromGameSpecificData(), ReadFromUserData());
    }
    /// <summary>
    /// Uses one file's text as both the game-specific data and the user data.
    /// </summary>
    public DataCompareResult CompareLocalAndServerDataOld(string a_OldFilePath)
    {
        String SaveFileString = File.ReadAllText(a_OldFilePath);
        return CompareLocalAndServerData(SaveFileString, SaveFileString);
    }

    /// <summary>
    /// Compares the local and server data. If an change is detected the result 
    /// will have the data that was stored in file and has been fetched from server
    /// </summary>
    private DataCompareResult CompareLocalAndServerData(String gameSpecificData, String userData)
    {
        // Server-side values come from CGameFSM, not from new requests.
        DataCompareResult result = new DataCompareResult();
        DebugUtils.Log("gameSpecificData - " + gameSpecificData);

        JSON fromLocalGameData = null;
        JSON fromLocalUserData = null;

        if (!String.IsNullOrEmpty(gameSpecificData))
        {
            fromLocalGameData = new JSON(gameSpecificData);
            DebugUtils.Log("fromLocalGameData - " + fromLocalGameData.ToString());
        }

        DebugUtils.Log("userData - " + userData);

        if (!String.IsNullOrEmpty(userData))
        {
            fromLocalUserData = new JSON(userData);
            DebugUtils.Log("fromLocalUserData - " + fromLocalUserData.ToString());
        }

        JSON fromServerGameData = CGameFSM.Instance.savedJsonResponseFromLoad;
        DebugUtils.Log("fromServerGameData - " + fromServerGameData);

        JSON fromServerProfileData = CGameFSM.Instance.savedJsonResponseFromProfile;
        DebugUtils.Log("fromServerProfileData - " + fromServerProfileData);

        // Any missing side skips the comparison.
        if (fromLocalUserData == null || fromLocalGameData == null || fromServerGameData == null || fromServerProfileData == null)
        {
            DebugUtils.Log("Skiping comparision.....!!!", 5, DebugCategory.ALL);
            if (fromServerGameData == null)
            {
                DebugUtils.Log("Skiping comparision.....!!!fromServerGameData.ToString() == \"\"", 5, DebugCategory.ALL);
                if (fromServerProfileData == null)
                {
                    DebugUtils.Log("Skiping comparision.....!!!fromServerProfileData.ToString() == \"\"", 5, DebugCategory.ALL);
                }
            }
            // A fresh result is returned with IsChanged false, so callers see "no change".
            return new DataCompareResult();
        }


        DebugUtils.Log("Compare result - " + String.Compare((String)fromServerProfileData[m_userProfileKey], (String)fromLocalUserData[m_userProfileKey]));

        // pro1 strings are compared exactly; any difference marks a change.
        if (String.Compare((String)fromServerProfileData[m_userProfileKey], (String)fromLocalUserData[m_userProfileKey]) == 0)
        {
        }
        else
        {
            DebugUtils.Log("Change in Pro1", 5, DebugCategory.ALL);
            DebugUtils.Log("fromServer [\"pro1\"]" + (String)fromServerProfileData[m_userProfileKey]);
            DebugUtils.Log("fromLocal [\"pro1\"]" + (String)fromLocalUserData[m_userProfileKey]);
            result.IsChanged = true;
        }

        // Double quotes are stripped from both inv values before they are compared.
        String v_StringFromServer = fromServerProfileData[m_userInventoryKey].ToString().Replace("\"", String.Empty);
        v_StringFromServer.Replace(" ", String.Empty);
        String v_StringFromLocal = fromLocalUserData[m_userInventoryKey].ToString().Replace("\"", String.Empty);
        v_StringFromLocal.Replace(" ", String.Empty);

        if (String.Compare(v_StringFromServer, v_StringFromLocal) == 0)
        {
        }
        else
        {
            DebugUtils.Log("Change in inv", 5, DebugCategory.ALL);
            DebugUtils.Log("inv Server ->" + v_StringFromServer, 5, DebugCategory.ALL);
            DebugUtils.Log("inv Local  ->" + v_StringFromLocal, 5, DebugCategory.ALL);
            result.IsChanged = true;
        }

        // Any difference in the pro2 strings marks a change.
        if (String.Compare((String)fromServerGameData[m_userProfileKeyRC], (String)fromLocalGameData[m_userProfileKeyRC]) == 0)
        {
        }
        else
        {
            result.IsChanged = true;
        }

        if (String.Compare((String)fromServerGameData[m_userWorldCup_infoKey], (String)fromLocalGameData[m_userWorldCup_infoKey]) == 0 ||
            String.Compare((String)fromServerGameData[m_userWorldCupGroupStageKey], (String)fromLocalGameData[m_userWorldCupGroupStageKey]) == 0 ||
            String.Compare((String)fromServerGameData[m_userWorldCupQualifierStageKey], (String)fromLocalGameData[m_userWorldCupQualifierStageKey]) == 0 ||
            String.Compare((String)fromServerGameData[m_userWorldCupSemifinalStageKey], (String)fromLocalGameData[m_userWorldCupSemifinalStageKey]) == 0 ||
            String.Compare((String)fromServerGameData[m_userWorldCupFinalStageKey], (String)fromLocalGameData[m_userWorldCupFinalStageKey]) == 0)
        {
        }
        else
        {
            DebugUtils.Log("Change in WorldCupData", 5, DebugCategory.ALL);
            result.IsChanged = true;
        }

        if (String.Compare((String)fromServerGameData[m_userSeasonKey], (String)fromLocalGameData[m_userSeasonKey]) == 0 ||
            String.Compare((String)fromServerGameData[m_userFixtureKey], (String)fromLocalGameData[m_userFixtureKey]) == 0 ||
            String.Compare((String)fromServerGameData[m_userFixtureTeamKey], (String)fromLocalGameData[m_userFixtureTeamKey]) == 0)
        {
        }
        else
        {
            DebugUtils.Log("Change in worldTourData", 5, DebugCategory.ALL);
            result.IsChanged = true;
        }

        // Detail fields are parsed only after a change is found. int.Parse throws FormatException
        // when a field is not a number.
        if (result.IsChanged)
        {
            // pro1 is split on ';' and its first segment on ','. For example, "120,30;..." gives
            // Silver 120 and Gold 30.
            String[] v_ServerSplit = fromServerProfileData[m_userProfileKey].ToString().Replace("\"", String.Empty).Split(new char[] { ';' });
            String[] v_ServerSilverGold = v_ServerSplit[0].Split(new char[] { ',' });
            result.SilverServer = int.Parse(v_ServerSilverGold[0]);
            result.GoldServer = int.Parse(v_ServerSilverGold[1]);

            String[] v_LocalSplit = fromLocalUserData[m_userProfileKey].ToString().Replace("\"", String.Empty).Split(new char[] { ';' });
            String[] v_LocalSilverGold = v_LocalSplit[0].Split(new char[] { ',' });
            result.SilverLocal = int.Parse(v_LocalSilverGold[0]);
            result.GoldLocal = int.Parse(v_LocalSilverGold[1]);

            // The slot is the first comma field of the first segment. For example, "5,x;a;b;c;v"
            // gives slot 5 and, having five segments, an inventory count of 3.
            String[] v_ServerInvSlot = fromServerProfileData[m_userInventoryKey].ToString().Replace("\"", String.Empty).Split(new char[] { ';' });
            String[] v_ServerSlot = v_ServerInvSlot[0].Split(new char[] { ',' });
            result.InvSlotServer = int.Parse(v_ServerSlot[0]); // Slot from Server.

            result.InventoryServer = v_ServerInvSlot.Length - 2; // No of infos minus slot minus file version.


            String[] v_LocalInvSlot = fromLocalUserData[m_userInventoryKey].ToString().Replace("\"", String.Empty).Split(new char[] { ';' });
            String[] v_LocalSlot = v_LocalInvSlot[0].Split(new char[] { ',' });
            result.InvSlotLocal = int.Parse(v_LocalSlot[0]); // Slot from Local.

            result.InventoryLocal = v_LocalInvSlot.Length - 2;


            // In pro2's first segment, field 0 is the experience value and field 5 is kept as raw
            // tutorial text. A segment with fewer than six fields throws IndexOutOfRangeException.
            String[] v_LocalExpTut = fromLocalGameData[m_userProfileKeyRC].ToString().Replace("\"", String.Empty).Split(new char[] { ';' });
            String[] v_LocalExp = v_LocalExpTut[0].Split(new char[] { ',' });
            result.ExpLocal = int.Parse(v_LocalExp[0]); // Exp from Local.
            result.TutorialCompleteLocal = v_LocalExp[5];

            String[] v_ServerExpTut = fromServerGameData[m_userProfileKeyRC].ToString().Replace("\"", String.Empty).Split(new char[] { ';' });
            String[] v_ServerExp = v_ServerExpTut[0].Split(new char[] { ',' });
            result.ExpServer = int.Parse(v_ServerExp[0]); // Exp from Server.
            result.TutorialCompleteServer = v_ServerExp[5];


            // Index 1 of "teamId,matchesPlayed,0,0,won,purchased" is read as World Cup matches
            // played.
            String[] v_ServerWC = fromServerGameData[m_userWorldCup_infoKey].ToString().Replace("\"", String.Empty).Split(new char[] { ';' });
            String[] v_ServerWorldCup = v_ServerWC[0].Split(new char[] { ',' });
            result.WCNoMatchesPlayedServer = int.Parse(v_ServerWorldCup[1]);

            String[] v_LocalWC = fromLocalGameData[m_userWorldCup_infoKey].ToString().Replace("\"", String.Empty).Split(new char[] { ';' });
            String[] v_LocalWorldCup = v_LocalWC[0].Split(new char[] { ',' });
            result.WCNoMatchesPlayedLocal = int.Parse(v_LocalWorldCup[1]);


            // Each ';' entry of the fixture-team string is one fixture. Field 3 counts 1 as a win,
            // 2 as a loss and 3 as a draw; other values are ignored. For example,
            // "A,B,x,1;C,D,y,2" gives one win and one loss.
            if (fromLocalGameData.ContainsKey(m_userFixtureTeamKey))
            {
                String v_LocalFixtureString = fromLocalGameData[m_userFixtureTeamKey].ToString();
                String[] v_localFixture = v_LocalFixtureString.Replace("\"", String.Empty).Split(new char[] { ';' });
                for (int i = 0; i < v_localFixture.Length; i++)
                {
                    String[] tempTeamInfo = v_localFixture[i].Replace("\"", String.Empty).Split(new char[] { ',' });
                    int MacthWinStaus = -1;
                    for (int j = 0; j < tempTeamInfo.Length; j++)
                    {
                        // Only index 3 is read. Entries with fewer than four fields, or an empty
                        // fourth field, count nothing.
                        if (j == 3 && !tempTeamInfo[j].Equals(string.Empty) && tempTeamInfo[j] != null)
                        {
                            MacthWinStaus = int.Parse(tempTeamInfo[j]);
                            switch (MacthWinStaus)
                            {
                                case 1:
                                    result.WTNoMatchesWonLocal++;
                                    break;
                                case 2:
                                    result.WTNoMatchesLostLocal++;
                                    break;
                                case 3:
                                    result.WTNoMatchesDrawLocal++;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            if (fromServerGameData.ContainsKey(m_userFixtureTeamKey))
            {
                String v_serverFixtureString = fromServerGameData[m_userFixtureTeamKey].ToString();
                String[] v_serverFixture = v_serverFixtureString.Replace("\"", String.Empty).Split(new char[] { ';' });
                for (int i = 0; i < v_serverFixture.Length; i++)
                {
                    String[] tempTeamInfo = v_serverFixture[i].Replace("\"", String.Empty).Split(new char[] { ',' });
                    int MacthWinStaus = -1;
                    for (int j = 0; j < tempTeamInfo.Length; j++)
                    {
                        if (j == 3 && !tempTeamInfo[j].Equals(string.Empty) && tempTeamInfo[j] != null)
                        {
                            MacthWinStaus = int.Parse(tempTeamInfo[j]);
                            switch (MacthWinStaus)
                            {
                                case 1:
                                    result.WTNoMatchesWonServer++;
                                    break;
                                case 2:
                                    result.WTNoMatchesLostServer++;
                                    break;
                                case 3:
                                    result.WTNoMatchesDrawServer++;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        DebugUtils.Log("result " + result.IsChanged, 5, DebugCategory.ALL);
        return result;
    }
    #endregion

    #region DRM UID

    /// <summary>
    /// Looks up the DRM document with the fixed fid literal, and lets the ManageDRMUIDKeys callback
    /// continue from what it finds.
    /// </summary>
    public void StartDRMUIDKeyGemeration(int reqNoOfKeys)
    {
        Dictionary<String, String> jsonData = new Dictionary<String, String>();


        jsonData.Add("fid", "M8nsvNn8V7akehCQ");
        jsonData.Add("val", "0");

        String jsonToSend = CUtilities.DictionaryToJson(jsonData);

		m_StorageService.FindDocumentByKeyValue(
			DbName, "DRMKeysCollection", "fid", 
			"M8nsvNn8V7akehCQ",GetCallBack(NetworkCall.ManageDRMUIDKeys));

    }

    /// <summary>
    /// Repeats the lookup for the given fid under the same callback, so key generation can continue
    /// one document at a time.
    /// </summary>
    public void ContinueMakingKeys(String uniquekey)
    {
        m_StorageService.FindDocumentByKeyValue(
			DbName, "DRMKeysCollection", "fid", 
			uniquekey,GetCallBack(NetworkCall.ManageDRMUIDKeys));
    }
    /// <summary>
    /// Inserts a key document with a plain StorageResponse callback, so no token-specific handler
    /// runs.
    /// </summary>
    public void InsertDRMUIDKey(String json)
    {
        m_StorageService.InsertJSONDocument(DbName, "DRMKeysCollection", json,new StorageResponse());
    }

    #endregion

    #region Store Json to local file
    /// <summary>
    /// Merges a JSON object into the local file &lt;CollectionName&gt;_&lt;user&gt;. When
    /// switchAsPerToken is true, it then runs the completion handler for the current token, as a
    /// server response would.
    /// </summary>
    public void SaveOrUpdateDocumentByKeyValueInLocal(String DBName, String CollectionName, String KeyToBeUsed, String ValueToTheKey, String updatedJSON, bool switchAsPerToken = false, bool a_ShouldSyncToServer = true)
    {
        DebugUtils.Log(" CollectionName = " + CollectionName, 3, DebugCategory.USER3);

        // The last-saved timestamp is stamped only while online, and before the empty-input check.
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            CGameFSM.Instance.LocalLastSavedTimeUserData = System.DateTime.Now.ToString();
            PlayerPrefs.SetString("LocalLastSavedTimeUserData_" + CGameFSM.Instance.LastLoggedInUser, CGameFSM.Instance.LocalLastSavedTimeUserData);
        }

        // Empty input returns without writing the file or raising ShouldSyncToServer.
        if (String.IsNullOrEmpty(updatedJSON))
        {
            return;
        }
        if (a_ShouldSyncToServer)
        {
            ShouldSyncToServer = true;
        }
		
        String SaveFilePath = string.Empty;
        // For example, CollectionName "UserData" and user "u1" gives
        // <persistentDataPath>/UserData_u1.
        SaveFilePath = Application.persistentDataPath + "/" + CollectionName + "_" + CGameFSM.Instance.LastLoggedInUser;

        if (System.IO.File.Exists(SaveFilePath))
        {
            String SaveFileString = File.ReadAllText(SaveFilePath);
            // If the file exists but is empty, nothing is written.
            if (!String.IsNullOrEmpty(SaveFileString))
            {
                JSON savedJson = new JSON(SaveFileString);

                Dictionary<String, String> savedDic = new Dictionary<string, string>();
                // Pairs with an empty key or an empty value are dropped from both the saved and
                // the new JSON before merging.
                for (int i = 0; i < savedJson.CountofObjectArray; i++)
                {
                    if (!String.IsNullOrEmpty(savedJson.GetJsonObjectAtIndex(i).Key) && !String.IsNullOrEmpty((String)savedJson.GetJsonObjectAtIndex(i).Value))
                    {
                        savedDic.Add(savedJson.GetJsonObjectAtIndex(i).Key, (String)savedJson.GetJsonObjectAtIndex(i).Value);
                    }
                }

                JSON newJson = new JSON(updatedJSON);
                Dictionary<String, String> newdic = new Dictionary<string, string>();
                for (int i = 0; i < newJson.CountofObjectArray; i++)
                {
                    if (!String.IsNullOrEmpty(newJson.GetJsonObjectAtIndex(i).Key) && !String.IsNullOrEmpty((String)newJson.GetJsonObjectAtIndex(i).Value))
                    {
                        newdic.Add(newJson.GetJsonObjectAtIndex(i).Key, (String)newJson.GetJsonObjectAtIndex(i).Value);
                    }
                }

                // New values replace saved ones key by key. For example, saved {inv:a, pro1:b}
                // merged with {pro1:c, sales:d} gives inv:a, pro1:c, sales:d.
                foreach (KeyValuePair<String, String> kvp in newdic)
                {
                    if (!String.IsNullOrEmpty(kvp.Key))
                    {
                        if (savedDic.ContainsKey(kvp.Key))
                        {
                            savedDic.Remove(kvp.Key);
                            savedDic.Add(kvp.Key, kvp.Value);
                        }
                        else
                        {
                            savedDic.Add(kvp.Key, kvp.Value);
                        }
                    }
                }

                String mergedJSONString = CUtilities.DictionaryToJson(savedDic);
                DebugUtils.Log("Writing...In " + SaveFilePath + " Value-> " + updatedJSON, 3, DebugCategory.ALL);
                DebugUtils.Log("dicContent = " + savedDic + "Content => " + mergedJSONString, 5, DebugCategory.ALL);

                File.WriteAllText(SaveFilePath, mergedJSONString);

                // The per-user local change counter goes up only on this merge path.
                PlayerPrefs.SetInt("LocalChange_" + CGameFSM.Instance.LastLoggedInUser, PlayerPrefs.GetInt("LocalChange_" + CGameFSM.Instance.LastLoggedInUser, 0) + 1);
            }
        }
        else
        {
            // The new file is created and its stream closed before WriteAllText reopens the path.
            // The file gets updatedJSON unfiltered.
            using (FileStream fs = File.Create(SaveFilePath))
            {
                fs.Close();
                DebugUtils.Log("Creating & Writing...In " + SaveFilePath + " Value-> " + updatedJSON, 3, DebugCategory.ALL);
                System.IO.File.WriteAllText(SaveFilePath, updatedJSON);
            }
        }

        // Without switchAsPerToken, completion is left to whatever server callback the caller
        // issued.
        if (!switchAsPerToken)
        {
            return;
        }

        switch (Singleton<NetworkManager>.Instance.NetwokCallToken)
        {
            #region save to local

            case NetworkCall.LoadVersionData:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;

                    // The version handler receives false, 0 and the local UserData file text.
                    VersionData.Instance.LoadVersionDataCallBack(
                        new object[] { false, 0, Singleton<StorageManager>.Instance.ReadFromUserData() });
                    break;
                }
			case NetworkCall.LoadMasterEconomyData:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;

					EconomyValues.Instance.LoadDataCallBack ( string.Empty );
                    break;
                }
			case NetworkCall.LoadDailyObjectiveMasterData:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    break;
                }
            case NetworkCall.LoadLatestObjectives:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    break;
                }
            case NetworkCall.LoadAbusiveData:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    AbusiveData.Instance.LoadDataCallBack(string.Empty);
                    break;
                }
            // Clearing InventoryDocId here means UpdateCommonCollection sends no server update
            // until an id is set again.
            case NetworkCall.LoadUserInventory:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    InventoryDocId = string.Empty;
                    DebugUtils.Log("NetworkCall.LoadUserInventory " + Singleton<NetworkManager>.Instance.NetwokCallToken, 3, DebugCategory.USER3);
                    CUserInventory.Instance.UserInventoryLoadedCallback(ReadFromUserData());
                    break;
                }

            
            // The local-create completion clears the id, sets the popup text and continues the
            // inventory flow.
            case NetworkCall.CreateUserInventory:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    InventoryDocId = string.Empty;
                    CGameSettings.GenericPopupText = "Inventory received";

                    CGameFSM.Instance.PostLoadUpdatedInventoryComplete();
                    break;
                }
            
			// Loads and creates of user data both hand the local game-specific file text to
			// PostUserDataLoadedCallback.
			case NetworkCall.LoadGameSpecificUserData:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    UserDataDocId = string.Empty;

                    CGameFSM.Instance.PostUserDataLoadedCallback(ReadFromGameSpecificData(), true);
                    break;
                }
            
			case NetworkCall.CreateUserData:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
					DebugUtils.Log("Storage Manager OnSuccess : CreateUserData");

                    UserDataDocId = string.Empty;
                    CGameSettings.GenericPopupText = "New user data created";
                    CGameFSM.Instance.PostUserDataLoadedCallback(ReadFromGameSpecificData(), true);
                    break;
                }
            
			// Finishes a World Cup reset by closing the wait page and returning to the main menu.
			// It clears the origin flags, then runs PostUserProfileDataRC.
			case NetworkCall.UpdateUserData:
                {
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;

					if(CGameFSM.Instance.m_isComingFromResetWorldCupData) {
						CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
						CGameFSM.Instance.ChangeStateToMainMenu();
						CGameFSM.Instance.m_isComingFromResetWorldCupData = false;
					}
                    DebugUtils.Log("StorageManager:: CInAppManager.Instance.m_IsComingFromUserInventory = " + CInAppManager.Instance.m_IsComingFromUserInventory, 3, DebugCategory.ALL);
                    if (CInAppManager.Instance.m_IsComingFromUserInventory)
                    {
                        CInAppManager.Instance.m_IsComingFromUserInventory = false;
                    }

					if ( IsComingForObjectivesAndAchievments )
					{
						IsComingForObjectivesAndAchievments = false;
					}

                    CGameFSM.Instance.PostUserProfileDataRC(string.Empty);

                    break;
                }
            // Local completion of UpdateNewUserData_ReInitFromEconomy.
            case NetworkCall.ReUpdateNewUserData:
                {
					DebugUtils.Log("####### Recived call back from server: ReInit User Data from Economy File.");
                    Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
                    CGameFSM.Instance.PostEconnomyValuesSavedToProfile();
                    break;
                }
                #endregion
            }
        }

        #endregion
    }
