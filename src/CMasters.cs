/*
 * Loads game configuration tables ("masters"), each a singleton subclass of MasterBase, from a
 * saved file, a bundled JSON resource or the server. A subclass's LoadData copies its master type
 * into the base class and calls the generic Load with its static instance field, the expected
 * version and its JSON factory. Load fills that field locally and compares versions: on a match or
 * offline it calls PostLoadData, otherwise LoadFromServer. The server reply goes through
 * LoadDataCallBack and LoadCallBack, which rebuild the instance, save it to disk and then run
 * PostLoadData. CGameFSM is told of each stage, and PostLoadData updates
 * CMasterTables.HaveMastersLoadedOnce or hands parsed data to other managers.
 */
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// Master holding the list of events, which PostLoadData copies into CEventsManager.
/// </summary>
[System.Serializable]
public class EventsData : MasterBase 
{

	#region variables
	/// <summary>
	/// Created eagerly, so Instance never returns null. Load and LoadCallBack overwrite this field
	/// through their ref parameter.
	/// </summary>
	[NonSerialized]
	private static EventsData m_objEventsData = new EventsData();

	/// <summary>
	/// Filled only by InitList; each entry comes from one JSON object in the "events" array.
	/// </summary>
	private System.Collections.Generic.List<CEventBase> m_lstEvents;	
	
	/// <summary>
	/// For the sake of setting the VersionData whenever anything is loaded (SetMasterLoadStatus(m_masterType))
	/// </summary>
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.EventsData;	//DO NOT USE it as a reference to master type, then use MasterType

	#endregion variables
	#region Constructors
	/// <summary>
	/// The version is fixed at 1 here and in InitList, so a saved or bundled copy always reports
	/// version 1.
	/// </summary>
	public EventsData()
	{
		m_masterType = MasterBase.EMasterType.EventsData;
		m_iVersion = 1;
		m_lstEvents = new System.Collections.Generic.List<CEventBase>();
	}

	public EventsData(JSON a_objJSON)
	{
		m_masterType = MasterBase.EMasterType.EventsData;
		m_iVersion = 1;
	}
	#endregion Constructors

	protected override string ResourceName
	{
		get
		{
			return "EventsData";
		}
	}

	/// <summary>
	/// Gets the events.
	/// </summary>
	/// <value>The events.</value>
	public System.Collections.Generic.List<CEventBase> Events
	{
		get
		{
			return m_lstEvents;
		}
	}

	public delegate void DelEventLoaded();
	public event DelEventLoaded EventLoaded;	//Notify everyone that event data is loaded.



	/// <summary>
	/// Rebuilds this object in place and returns it rather than a new instance. Calling it again
	/// discards earlier events, because the list is recreated first. OfType drops array entries
	/// that are not JSON objects, and an empty array gives an empty list.
	/// </summary>
	public EventsData InitList(JSON a_objJSON)
	{
		m_masterType = MasterBase.EMasterType.EventsData;
		m_iVersion = 1;

		m_lstEvents = new System.Collections.Generic.List<CEventBase>();	//Reset the list
		((System.Collections.IEnumerable)a_objJSON["events"]).OfType<JSON>().ToList().ForEach(item => 
		{
			AddEventBaseToList(item);
		});

		return this;
	}

	/// <summary>
	/// Each event gets its own CEventBase, filled by Initilise from its JSON object.
	/// </summary>
	private void AddEventBaseToList(JSON a_objJSON)
	{
		CEventBase objEventBase = new CEventBase();
		objEventBase.Initilise(a_objJSON);
		m_lstEvents.Add(objEventBase);
	}

	
	/// <summary>
	/// Factory passed to Load and LoadCallBack, whose results are assigned back to m_objEventsData.
	/// </summary>
	public EventsData ConstructorMethod_JSON(JSON a_objJSON)
	{
		return InitList(a_objJSON);
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static EventsData Instance
	{
		get {
				return m_objEventsData;
		}
	}


	/// <summary>
	/// Asks StorageManager for the server copy, passing the storage key that holds the events
	/// version.
	/// </summary>
	protected override void LoadFromServer() {
		Singleton<StorageManager>.Instance.LoadStorageDataFor (NetworkCall.LoadMasterEventData,StorageManager.KEY_EVENTSDATA_VERSION);
	}
	
	/// <summary>
	/// Loads the event data.
	/// </summary>
	public override void LoadData()
	{
		// The m_masterType declared in this class hides the base field, so it is copied down here;
		// Load reads the base field when it notifies CGameFSM. Without this the base value stays
		// NOMASTER.
		base.m_masterType = m_masterType;
		Load(ref m_objEventsData, VersionData.Instance.EventsDataVersion, ConstructorMethod_JSON);
	}

	public override void LoadDataCallBack(string a_strData)
	{
		// Same copy as in LoadData, because LoadCallBack also reads the base field.
		base.m_masterType = m_masterType;
		LoadCallBack(a_strData, ref m_objEventsData, ConstructorMethod_JSON);
	}

	protected override void PostLoadData()
	{
		DebugUtils.Log("PostEventDataLoad::EventsData", 12, DebugCategory.EVENTS);
		// The flag is ANDed, so once any master reports a mismatch it stays false. For example,
		// with true and EventsDataVersion 1 against version 1 it stays true, but with expected
		// version 2 it becomes false.
		Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce = (Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce) && (VersionData.Instance.EventsDataVersion == Instance.Version);


		//Add loaded events to the CEventsManager
		MBSingleton<CEventsManager>.Instance.ClearEvents();

		// The manager is cleared first so that a reload does not add the same events twice. The
		// list is read from the static Instance, not from this object.
		foreach (CEventBase objEventBase in Instance.m_lstEvents) {
			MBSingleton<CEventsManager>.Instance.AddEvent (objEventBase);
		}

		// Only handlers attached to the object that PostLoadData runs on are called.
		if (EventLoaded != null)
			EventLoaded ();

		DebugUtils.Log("EventData version: "+Version, 0, DebugCategory.ALL);

		// Tells the game state machine this master has finished loading, after the events are
		// registered and listeners notified.
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}

/// <summary>
/// Base for every master table. A subclass supplies its resource name, its server request and its
/// post-load step, and reuses Load and LoadCallBack for the shared flow.
/// </summary>
[System.Serializable]
public abstract class MasterBase
{
	[System.NonSerialized]
	protected static bool m_bforceLoadLocal = false;
	protected int m_iVersion;

	protected abstract string ResourceName{
		get;
	}
	/// <summary>
	/// Stays NOMASTER until a subclass's LoadData or LoadDataCallBack copies its own type in.
	/// </summary>
	protected EMasterType m_masterType = EMasterType.NOMASTER; // for None MasterTable Data
	public enum EMasterType
	{
		Version,
		ABTest,
		Economy,
		Abusive,
		MasterTable,
		DailyObjectives,
		PromotionMaster,
		NOMASTER,
		EventsData,
		StoreTabData,
		featuredPlayersData,
		DailyBonusGrid,
		SalesPopUp,
		WorldTourMatchInfoData,
		BattingAIXMLData,
		BowlingAIXMLData,
		LeagueDetails,
		challengersList,
		OpponentPlayingTeam,
		multiplayerReward,
		ChallengersPlayingTeam,
		ShowAds,
		Config
	}
	public static bool ForceLoadLocal
	{
		get{ return m_bforceLoadLocal; }
		set{ m_bforceLoadLocal = value; }
	}

	/// <summary>
	/// Gets the type of the master.
	/// </summary>
	/// <value>The type of the master.</value>
	public EMasterType MasterType
	{
		// Returns the base field, so it shows the subclass's type only after LoadData or
		// LoadDataCallBack has run.
		get { return m_masterType; }
	}

	/// <summary>
	/// Gets the version.
	/// </summary>
	/// <value>The version.</value>
	public int Version
	{
		get {
			return m_iVersion;
		}
	}

	/// <summary>
	/// Starts the server request. The reply is expected to come back as a string through
	/// LoadDataCallBack.
	/// </summary>
	protected abstract void LoadFromServer();
	
	/// <summary>
	/// Loads the data.
	/// </summary>
	public abstract void LoadData();

	/// <summary>
	/// Receives the raw server text for this master.
	/// </summary>
	public abstract void LoadDataCallBack(string a_strData);	
	
	//a_delConstructor - eg: MasterTableData.ConstructorMethod_JSON
	protected void Load<T>(ref T a_SaveInto, int latestVersion, System.Func<JSON,T> a_delConstructor) where T : MasterBase, new()
	{
		
		// Loads in two stages. First a local copy from the saved file or from
		// Resources/JSONResources, then a version check that either triggers a server fetch or
		// runs PostLoadData at once. PostLoadData runs here only on the local branch; on the
		// server branch LoadCallBack runs it later.
		DebugUtils.Log("CurrentMaster: " + a_SaveInto.ToString(), 0, DebugCategory.ALL);
		// ResourceName names both the saved file and the bundled resource, and LoadCallBack saves
		// under the same name. So after one server load, later launches read the saved file
		// instead of the resource.
		bool fileExist = SerializedSave.FileExist(ResourceName);
		if (fileExist)
		{
			DebugUtils.Log("***** Loading " + a_SaveInto.ToString() + " Master from Persistant data path", 1, DebugCategory.ALL);
			SerializedSave.Load<T>(ResourceName, ref a_SaveInto, false);
			DebugUtils.Log("***** Loaded " + a_SaveInto.ToString() + ": Master from Persistant data path", 1, DebugCategory.ALL);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " SerializedFile");
		}
		else
		{
			DebugUtils.Log("***** Loading " + a_SaveInto.ToString() + " Master from Resources", 1, DebugCategory.ALL);
			//Load string from JSONResources folder.
			TextAsset txtRes = Resources.Load("JSONResources/" + ResourceName) as TextAsset;
			// With no bundled resource the method returns before notifying CGameFSM or running
			// PostLoadData.
			if (txtRes == null)
			{
				DebugUtils.Error(a_SaveInto.ToString() + "does not exists in local resource folder");
				return;
			}
			JSON   objJson = null;
			// If parsing throws, the error is logged and objJson stays null, and the factory still
			// receives that null.
			try
			{
				string strReceivedJSON = txtRes.text; 
				objJson = new JSON( strReceivedJSON );
			}
			catch (System.Exception)
			{
                UnityEngine.Debug.LogError("Failed to create JSON from string");
			}
			
			// Replaces the caller's static instance with the object the factory returns.
			a_SaveInto = a_delConstructor(objJson);
			DebugUtils.Log("ref: " + a_SaveInto, 1, DebugCategory.ALL);
			DebugUtils.Log("***** Loaded " + a_SaveInto.ToString() + " Master from Resources", 1, DebugCategory.ALL);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " ResourceFile");
		}
		// Tells CGameFSM the local copy is in place, before any server request starts.
		CGameFSM.Instance.LoadMaster(m_masterType);
		// A server fetch needs all three of: ForceLoadLocal off, network online, and versions that
		// differ. For example, with expected 3 and local 1 it fetches; with 1 and 1 it runs
		// PostLoadData.
		if (!ForceLoadLocal && Singleton<NetworkManager>.Instance.IsOnline && latestVersion != a_SaveInto.Version)
		{
			Debug.Log ("<color=green>Loading </color>" + a_SaveInto.ToString() + " from SERVER. Version: " + "Server: " + latestVersion + " local: " + a_SaveInto.Version);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " From Server Request");
			LoadFromServer();
		}
		else
		{
			Debug.Log ("<color=yellow>NOT Loading</color>" + a_SaveInto.ToString() + " from SERVER. Version: " + "Server: " + latestVersion + " local: " + a_SaveInto.Version);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " No Load from Server. Offline: " + Singleton<NetworkManager>.Instance.IsOnline.ToString() + ", sameVersion: " + (latestVersion == a_SaveInto.Version).ToString() + ", ForceLoadLocal: " + ForceLoadLocal.ToString());
			// The local copy is treated as final, so post-load work runs right away.
			PostLoadData();
		}
	}
	
	/// <summary>
	/// Loads the call back.
	/// </summary>
	/// <param name="a_StrData">A string data.</param>
	/// <param name="a_SaveInto">A save into.</param>
	/// <param name="a_delConstructor">A del constructor.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	protected void LoadCallBack<T>(string a_StrData, ref T a_SaveInto, System.Func<JSON,T> a_delConstructor) where T : MasterBase, new()
	{
		DebugUtils.Log("Loading is done", 0, DebugCategory.ALL);
		// The server text is parsed and built into a new object. A malformed string throws before
		// anything is saved.
		a_SaveInto = a_delConstructor(new JSON(a_StrData));
		
		// The fresh copy is saved to disk before post-load work, so the next Load finds it on the
		// saved-file branch.
		SerializedSave.Save<T>(ResourceName, a_SaveInto);				
		CGameFSM.Instance.LoadMaster_CallBack(m_masterType);


		PostLoadData();
	}

	protected void LoadCallBackString<T>(string a_StrData, ref T a_SaveInto, System.Func<string,T> a_delConstructor) where T : MasterBase, new()
	{
		DebugUtils.Log("Loading is done", 0, DebugCategory.ALL);
		// Same as LoadCallBack, but the factory parses the raw string itself instead of a JSON
		// object.
		a_SaveInto = a_delConstructor(a_StrData);
		
		SerializedSave.Save<T>(ResourceName, a_SaveInto);				
		CGameFSM.Instance.LoadMaster_CallBack(m_masterType);
		
		
		PostLoadData();
	}

	/// <summary>
	/// Loads the master form a local asset binary file of text reader instead of a JSON object
	/// <param name="a_SaveInto">A save into.</param>
	/// <param name="a_delConstructor">A del constructor.</param>
	/// <param name="path">the string path for resources.load</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	/// </summary>
	/// 
	public void Load<T>(ref T a_SaveInto, int latestVersion ,System.Func<string, T> a_delConstructor, string path) where T : MasterBase, new()
	{
		
		// Reads plain text from the given Resources path and builds the master from it. This
		// overload skips the saved file and does not check ForceLoadLocal, so when online any
		// version mismatch goes to the server.
		TextAsset txtRes = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (txtRes == null)
		{
			DebugUtils.Error(a_SaveInto.ToString() + "does not exists in local resource folder");
			return;
		}
		a_SaveInto = a_delConstructor(txtRes.text);

		DebugUtils.Log("ref: " + a_SaveInto, 12, DebugCategory.ALL);
		CGameFSM.Instance.LoadMaster(m_masterType);
		// The same branch as the JSON overload, minus the ForceLoadLocal condition.
		if (Singleton<NetworkManager>.Instance.IsOnline && latestVersion != a_SaveInto.Version)
		{
			Debug.Log ("<color=green>Loading </color>" + a_SaveInto.ToString() + " from SERVER. Version: " + "Server: " + latestVersion + " local: " + a_SaveInto.Version);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " From Server Request");
			LoadFromServer();
		}
		else
		{
			Debug.Log ("<color=yellow>NOT Loading</color>" + a_SaveInto.ToString() + " from SERVER. Version: " + "Server: " + latestVersion + " local: " + a_SaveInto.Version);
			StorageManager.Log("MasterBase LOAD " + a_SaveInto.ToString() + " No Load from Server. Offline: " + Singleton<NetworkManager>.Instance.IsOnline.ToString() + ", sameVersion: " + (latestVersion == a_SaveInto.Version).ToString() + ", ForceLoadLocal: " + ForceLoadLocal.ToString());
			PostLoadData();
		}
		
	}

	protected abstract void PostLoadData();
}


/// <summary>
/// Master holding one CPlayerData per entry of the "MasterTableData" JSON array, with its version
/// read from "ver".
/// </summary>
[System.Serializable]
public class MasterTableData : MasterBase
{
	#region Constructors

	/// <summary>
	/// Created lazily by Instance; the setter and Load can replace it.
	/// </summary>
	[NonSerialized]
	private static MasterTableData m_objMasterTableData;
	public System.Collections.Generic.List<CPlayerData> m_PlayerData;

	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.MasterTable; 
	
	/// <summary>
	/// Initializes a new instance of the <see cref="MasterTableData"/> class.
	/// </summary>
	public MasterTableData()
	{
		m_masterType = MasterBase.EMasterType.MasterTable;
		// Version 0 marks an instance that has not been parsed yet, so it differs from any other
		// expected version.
		m_iVersion = 0;
		m_PlayerData = new System.Collections.Generic.List<CPlayerData>();
		DebugUtils.Log("m_objMasterTableData.m_iVersion: " + Version + "NEW instance", 5, DebugCategory.ALL);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="MasterTableData"/> class.
	/// </summary>
	/// <param name="a_objJSON">A JSON object.</param>
	public MasterTableData(JSON a_objJSON)
	{
		m_masterType = MasterBase.EMasterType.MasterTable;
		string version = (string)a_objJSON["ver"];
		// "ver" is read as a string and parsed. int.Parse throws if it is not an integer, which
		// aborts construction.
		this.m_iVersion = int.Parse((string)a_objJSON["ver"]);

		// The list is always null here, since no field initializer sets it, so a new list is made
		// before entries are added.
		if (this.m_PlayerData == null)
		{
			this.m_PlayerData = new System.Collections.Generic.List<CPlayerData>();
		}
		
		((System.Collections.IEnumerable)a_objJSON["MasterTableData"]).OfType<JSON>().ToList().ForEach(item => 
		                                                            {
			AddToList(item);
		});
		DebugUtils.Log("m_objMasterTableData.m_iVersion: " + Version, 5, DebugCategory.ALL);
		DebugUtils.Log("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX m_PlayerData count" + m_PlayerData.Count, 10, DebugCategory.ALL);
	}
	
	#endregion Constructors
	protected override  string ResourceName
	{
		get
		{
			return "MasterTableData";
		}
	}

	public MasterTableData ConstructorMethod_JSON(JSON a_objJSON)
	{
		// Builds a new object each time instead of filling this one.
		return new MasterTableData(a_objJSON);
	}
	
	private void AddToList(JSON a_playerData)
	{
		CPlayerData objPlayerData = new CPlayerData(a_playerData);
		m_PlayerData.Add(objPlayerData);
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static MasterTableData Instance
	{
		get {
			// Lazily creates an empty instance with version 0 on first access.
			if (m_objMasterTableData == null)
			{
				m_objMasterTableData = new MasterTableData();
			}
			return m_objMasterTableData;
		}
		set
		{
			m_objMasterTableData = value;
		}
	}
	
	protected override  void LoadFromServer()
	{
		// Unlike the other masters, the server request goes through UploadManager.
		MBSingleton<UploadManager>.Instance.LoadMasterTableData ();
	}
	
	/// <summary>
	/// Loads the master table data.
	/// </summary>
	public override  void LoadData()
	{
		base.m_masterType = m_masterType;
		// Uses the JSON Load overload with the master table's expected version.
		Load(ref m_objMasterTableData, VersionData.Instance.MasterTableDataVersion, ConstructorMethod_JSON);
	}
	
	public override  void LoadDataCallBack(string a_strData)
	{
		base.m_masterType = m_masterType;
		LoadCallBack(a_strData, ref m_objMasterTableData, ConstructorMethod_JSON);
	}

	protected override void PostLoadData()
	{
		// Same ANDed rule as EventsData: a mismatch here leaves HaveMastersLoadedOnce false.
		Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce = (Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce) && (VersionData.Instance.MasterTableDataVersion == Instance.Version);
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
/// <summary>
/// Master whose parsed content lives on CGameFSM.m_promotionalValues rather than on the object.
/// </summary>
[Serializable]
public class PromotionData : MasterBase
{

	#region variables
	[NonSerialized]
	private static PromotionData m_objPromotionData;
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.PromotionMaster;	//DO NOT USE it as a reference to master type, then use MasterType



	#endregion variables
	#region Constructors
	public PromotionData()
	{
		m_masterType = MasterBase.EMasterType.PromotionMaster;
		// Both constructors set the version to -1. So when online with ForceLoadLocal off, Load
		// asks the server whenever PromotionDataVersion is not -1.
		m_iVersion = -1;
		DebugUtils.Log("m_objPromotionData.m_iVersion: " + Version + "NEW instance", 5, DebugCategory.ALL);
	}

	public PromotionData(JSON a_objJSON)
	{
		m_masterType = MasterBase.EMasterType.PromotionMaster;
		m_iVersion = -1;
		
		// Building this object replaces the game state machine's promotional values, so parsing
		// has a side effect outside the object.
		CGameFSM.Instance.m_promotionalValues = new CPromotionalPopupValues();
		CGameFSM.Instance.m_promotionalValues.ReadFromJSONText(a_objJSON);
	
		DebugUtils.Log("m_objPromotionData.m_iVersion: " + Version, 5, DebugCategory.ALL);
	}
	#endregion Constructors

	protected override string ResourceName
	{
		get
		{
			return "PromotionData";
		}
	}


	public PromotionData ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new PromotionData(a_objJSON);
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static PromotionData Instance
	{
		get {
			if (m_objPromotionData == null)
			{
				// A lazily created instance has version -1 and leaves m_promotionalValues
				// untouched.
				m_objPromotionData = new PromotionData();
			}
			return m_objPromotionData;
		}
		set
		{
			m_objPromotionData = value;
		}
	}


	protected override void LoadFromServer() {
		// Uses the storage key that holds the promotion version.
		Singleton<StorageManager>.Instance.LoadStorageDataFor (NetworkCall.LoadPromotionData,StorageManager.KEY_PROMOTION_DATA_VERSION);
	}
	
	/// <summary>
	/// Loads the promotion data.
	/// </summary>
	public override void LoadData()
	{
		base.m_masterType = m_masterType;
		Load(ref m_objPromotionData, VersionData.Instance.PromotionDataVersion, ConstructorMethod_JSON);
	}
	
	public override void LoadDataCallBack(string a_strData)
	{
		base.m_masterType = m_masterType;
		LoadCallBack(a_strData, ref m_objPromotionData, ConstructorMethod_JSON);
	}
	
	protected override void PostLoadData()
	{
		// Only notifies CGameFSM and leaves HaveMastersLoadedOnce untouched.
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}


/// <summary>
/// Master whose parsed store tab content is stored on CGameFSM.m_StoreUIValue, versioned by "ver".
/// </summary>
[Serializable]
public class StoreTabData : MasterBase
{
	
	#region variables
	[NonSerialized]
	private static StoreTabData m_objStoreTabData;
	protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.StoreTabData;	//DO NOT USE it as a reference to master type, then use MasterType
	
	
	
	#endregion variables
	#region Constructors
	public StoreTabData()
	{
		m_masterType = MasterBase.EMasterType.StoreTabData;
		// -1 marks an unparsed instance. The JSON constructor replaces it with the parsed "ver"
		// value.
		m_iVersion = -1;
		DebugUtils.Log("m_objStoreTabData.m_iVersion: " + Version + "NEW instance", 5, DebugCategory.ALL);
	}
	
	public StoreTabData(JSON a_objJSON)
	{
		m_masterType = MasterBase.EMasterType.StoreTabData;
		// Throws if "ver" is not an integer string, before m_StoreUIValue is replaced.
		m_iVersion = int.Parse((string)a_objJSON["ver"]);
		DebugUtils.Log("ReadFromJSONText Called", 0, DebugCategory.ALL);
		// A new CStoreUIValues replaces the previous one on CGameFSM every time this constructor
		// runs.
		CGameFSM.Instance.m_StoreUIValue = new CStoreUIValues();
		CGameFSM.Instance.m_StoreUIValue.ReadFromJSONText(a_objJSON);
		
		DebugUtils.Log("m_StoreUIValue.m_iVersion: " + Version, 5, DebugCategory.ALL);
	}
	#endregion Constructors
	
	protected override string ResourceName
	{
		get
		{
			return "StoreTabData";
		}
	}
	
	
	public StoreTabData ConstructorMethod_JSON(JSON a_objJSON)
	{
		return new StoreTabData(a_objJSON);
	}
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static StoreTabData Instance
	{
		get {
			if (m_objStoreTabData == null)
			{
				m_objStoreTabData = new StoreTabData();
			}
			return m_objStoreTabData;
		}
		set
		{
			m_objStoreTabData = value;
		}
	}
	
	
	protected override void LoadFromServer() {
		Singleton<StorageManager>.Instance.LoadStorageDataFor (NetworkCall.LoadStoreUIData,StorageManager.KEY_STORE_UI_DATA_VERSION);
	}
	
	/// <summary>
	/// Loads the store tab data.
	/// </summary>
	public override void LoadData()
	{
		base.m_masterType = m_masterType;
		// Compared with StoreUIDataVersion, so a stored "ver" equal to it skips the server when
		// online.
		Load(ref m_objStoreTabData, VersionData.Instance.StoreUIDataVersion, ConstructorMethod_JSON);
	}
	
	public override void LoadDataCallBack(string a_strData)
	{
		base.m_masterType = m_masterType;
		LoadCallBack(a_strData, ref m_objStoreTabData, ConstructorMethod_JSON);
	}
	
	protected override void PostLoadData()
	{
		// Like PromotionData, this signals completion only and does not touch
		// HaveMastersLoadedOnce.
		CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
	}
}
