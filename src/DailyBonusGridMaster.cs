/*
 * Builds the daily bonus grid settings from a JSON master whose values arrive Base64-encoded, and
 * keeps one shared instance of them. LoadData either asks the storage layer for the server copy or
 * loads a local versioned copy. Both routes build the grid through ConstructorMethod_JSON and
 * write the result into the static instance by reference. The JSON constructor fills the spin
 * interval, milestone spins, board cells with per-position probability maps, info lines, refresh
 * date and highlight speed. It then resets the player's stored daily progress once the saved
 * refresh date has passed, and GetCellData looks up a cell by its grid position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SimpleJSON;
using UnityEngine;

//! The daily bonus grid loaded from the master file "dailyBonusGrid"
[System.Serializable]
public class DailyBonusGrid : MasterBase
{
	#region Member Variables

	private long m_spinTimeIntervalInMilliseconds;
	private string m_refreshDate;
	private long m_gridHighlightSpeedInMilliseconds;
	private List<int> m_mileStoneSpins;
	private List<BoardConfig> m_boardGrid;
	protected int m_iVersion;
	public bool m_DailyBonusGridLoaded;

	/// <summary>
	/// Keyed by PosX and PosY joined with an underscore, so a cell at PosX 2, PosY 3 is stored
	/// under "2_3"; UpgradeCellProbability uses the same keys.
	/// </summary>
	private Dictionary<string,int> m_Probability;
	private Dictionary<string,int> m_UpgradeCellProbability;
	private List<string> m_InfoValues;

	/// <summary>
	/// Shared instance returned by Instance and replaced by Load and LoadCallBack, which receive it
	/// by reference.
	/// </summary>
	[NonSerialized]
	private static DailyBonusGrid m_objDailyBonusGrid;
	/// <summary>
	/// Declared with new, so it hides the base class field of the same name; PostLoadData reads
	/// this one.
	/// </summary>
	protected new MasterBase.EMasterType m_masterType = MasterBase.EMasterType.DailyBonusGrid;
	#endregion

	#region Constructors

	/// <summary>
	/// Creates an empty grid with version -1, which is what Instance hands out before any load has
	/// replaced it.
	/// </summary>
	public DailyBonusGrid()
	{
		m_masterType = MasterBase.EMasterType.DailyBonusGrid; 
		m_iVersion = -1;
	}

	public DailyBonusGrid(JSON a_objJSON)
	{
		// Only this path parses data; offline or with ForceLoadLocal set, every data field stays
		// at its default and the object is returned empty.
		if (Singleton<NetworkManager>.Instance.IsOnline && !ForceLoadLocal) 
		{
			m_masterType = MasterBase.EMasterType.DailyBonusGrid; 
			m_iVersion = -1;

			try
			{
				// Every value goes through Base64Decode and a parse, so one malformed entry throws
				// into the catch below and leaves the fields after it unset.
				m_spinTimeIntervalInMilliseconds = long.Parse (Base64Decode ((string)a_objJSON ["spinTimeIntervalInMilliseconds"]));



				JSON objJsonTimeData = a_objJSON ["mileStoneSpins"];
				m_mileStoneSpins = new List<int> ();
				m_mileStoneSpins.Clear ();
				for (int i = 0; i < objJsonTimeData.Count; i++) {
					m_mileStoneSpins.Add (int.Parse (Base64Decode ((string)objJsonTimeData [i])));
				}

				objJsonTimeData = a_objJSON ["boardConfig"];
				m_boardGrid = new List<BoardConfig> ();
				m_boardGrid.Clear ();

				BoardConfig objBoardGrid = null;
				m_Probability = new Dictionary<string,int>();
				m_Probability.Clear();

				m_UpgradeCellProbability = new Dictionary<string, int>();
				m_UpgradeCellProbability.Clear();

				for (int i = 0; i < objJsonTimeData.Count; i++) {
					objBoardGrid = new BoardConfig ();
					objBoardGrid.CardId = int.Parse(Base64Decode((string)objJsonTimeData [i] ["cardId"]));
					objBoardGrid.NormalProbability = int.Parse(Base64Decode((string)objJsonTimeData [i] ["normalProbability"]));
					objBoardGrid.PosX = int.Parse(Base64Decode((string)objJsonTimeData [i] ["posX"]));
					objBoardGrid.PosY = int.Parse(Base64Decode((string)objJsonTimeData [i] ["posY"]));
					objBoardGrid.RewardValue = int.Parse(Base64Decode((string)objJsonTimeData [i] ["rewardValue"]));
					objBoardGrid.CardTier = Base64Decode((string)objJsonTimeData [i] ["cardTier"]);
					objBoardGrid.RewardType = Base64Decode((string)objJsonTimeData [i] ["rewardType"]);
					objBoardGrid.UpgradedRewardValue = int.Parse(Base64Decode((string)objJsonTimeData [i] ["upgradedRewardValue"]));
					objBoardGrid.UpgradeProbability = int.Parse(Base64Decode((string)objJsonTimeData [i] ["upgradeProbability"]));
					this.m_boardGrid.Add (objBoardGrid);


					// Dictionary.Add throws on a repeated key, so two cells with the same PosX and
					// PosY abort the rest of the parse.
					m_Probability.Add (objBoardGrid.PosX + "_" + objBoardGrid.PosY, objBoardGrid.NormalProbability);
					m_UpgradeCellProbability.Add (objBoardGrid.PosX + "_" + objBoardGrid.PosY, objBoardGrid.UpgradeProbability);
				}

				objJsonTimeData = a_objJSON ["info"];
				m_InfoValues = new List<string> ();
				m_InfoValues.Clear ();

				for (int i = 0; i < objJsonTimeData.Count; i++) {
					// Info lines are stored as given, without Base64Decode.
					m_InfoValues.Add ((string)objJsonTimeData [i]);
				}

				m_refreshDate = Base64Decode ((string)a_objJSON ["refreshDate"]);

				string strSpeed = Base64Decode ((string)a_objJSON ["gridHighlightSpeedInMilliseconds"]);
				m_gridHighlightSpeedInMilliseconds = long.Parse(strSpeed);

				// Reached only if every field above parsed, since any earlier failure jumps to the
				// catch block.
				CGameSettings.isDailyBonusGridLoaded = true;

				DateTime dtRefreshDate;
				dtRefreshDate = new DateTime();

				// If the saved date is missing or unparseable, dtRefreshDate is left at
				// DateTime.MinValue, so the difference below is negative and progress is reset.
				if(DateTime.TryParse(PlayerPrefs.GetString("DBG_Refresh_Date"), out dtRefreshDate))
				{
					dtRefreshDate = DateTime.Parse(PlayerPrefs.GetString("DBG_Refresh_Date"));
				}

				// Positive while the saved refresh moment is still ahead; zero or negative means
				// the period is over.
				TimeSpan difference = dtRefreshDate.ToUniversalTime() - DateTime.Now.ToUniversalTime();

				if(difference.TotalMilliseconds <= 0)
				{
					// Clears claimed cells, milestone progress and the spin count, and saves the
					// new refresh date so the next load compares against it and resets only after
					// that date passes.
					PlayerPrefs.SetString("AlreadyCalimedTable", string.Empty);
					PlayerPrefs.SetString("MileStoneGrids", string.Empty);
					PlayerPrefs.SetInt("SpinCounter", 0);
					PlayerPrefs.SetString("DBG_Refresh_Date", m_refreshDate);
				}
				
			}
			catch (Exception e)
			{ Debug.Log (e.Message); }
		}
	}
	#endregion

	#region Properties

	//! File name on disk
	protected override string ResourceName { get { return "dailyBonusGrid"; } }

	//! spin time interval
	public long SpinTimeIntervalInMilliseconds { get { return m_spinTimeIntervalInMilliseconds; } }

	//! refresh date
	public string RefreshDate { get { return m_refreshDate; } }

	//! Grid Highlight Speed In Milliseconds
	public long GridHighlightSpeedInMilliseconds { get { return m_gridHighlightSpeedInMilliseconds; } }

	//! Milestone spins
	public List<int> MileStoneSpins { get { return m_mileStoneSpins; } }

	//! Board grid cells
	public List<BoardConfig> BoardGrid { get { return m_boardGrid; } }

	//! Getter for m_iVersion
	public int Version { get { return m_iVersion; } }

	//! Getter for Probability
	public Dictionary<string,int> Probability { get{ return m_Probability;} }

	public Dictionary<string,int> UpgradeCellProbability { get{ return m_UpgradeCellProbability;} }

	//! Getter for InfoValues
	public List<string> InfoValues { get{ return m_InfoValues;} }
	#endregion

	#region Methods

	/// <summary>
	/// On little-endian machines the byte array is reversed before UTF-8 decoding, so the text is
	/// read from the encoded bytes in reverse order; on big-endian machines the bytes are read as
	/// they are.
	/// </summary>
	private string Base64Decode(string base64EncodedData) {
		var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
		if(BitConverter.IsLittleEndian)
			Array.Reverse(base64EncodedBytes);
		var returnValue = System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
		return returnValue;
	}

	//! Function to get parameters from json objects
	/*!
	\param a_objJSON : The json object for the game configuration data
	*/
	public DailyBonusGrid ConstructorMethod_JSON (JSON a_objJSON){ 
		// Passed to Load and LoadCallBack as the factory that turns parsed JSON into a grid.
		return new DailyBonusGrid (a_objJSON); 
	}

	public static DailyBonusGrid Instance 
	{
		get 
		{
			// Lazily creates an empty grid so callers get an object, though its data stays unset
			// until a load replaces this instance.
			if (m_objDailyBonusGrid == null)
			{
				m_objDailyBonusGrid = new DailyBonusGrid();
			}
			return m_objDailyBonusGrid;
		}
	}

	protected override void LoadFromServer ()
	{
		// Requests the stored document named "dailyBonusGrid-" plus the current storage version;
		// NCBDailyBonusGrid's success handler passes the first returned document to
		// LoadDataCallBack.
		Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadDailyBonusGridData, "dailyBonusGrid-" + StorageManager.NewVersion);
	}

	public override void LoadData()
	{
		//!  Check if the user is logged in
		/*!  If so load from the server. If not load from local. */ 
		if (Singleton<UserManager>.Instance.IsLoggedin)  {
			LoadFromServer();	
		} else {
			DebugUtils.Log ("VersionData.Instance.DailyBonusGridVersion : " + VersionData.Instance.DailyBonusGridVersion);
			// Loads the local copy for the given version through ConstructorMethod_JSON and stores
			// the result in the shared instance.
			Load<DailyBonusGrid>(ref m_objDailyBonusGrid, VersionData.Instance.DailyBonusGridVersion, ConstructorMethod_JSON );
		}
	}

	/*!  
	This function is called when the game object has been loaded from the server
	*/
	public override void LoadDataCallBack (string txtOnlineData)
	{
		// Builds a new grid from the server text and replaces the shared instance by reference.
		LoadCallBack<DailyBonusGrid> (txtOnlineData, ref m_objDailyBonusGrid, ConstructorMethod_JSON);
	}

	protected override void PostLoadData()
	{
		// Reports this master type to the game state machine as loaded.
		CGameFSM.Instance.LoadMaster_PostLoad (m_masterType);
	}

	public BoardConfig GetCellData(int x, int y)
	{
		// Returns the first cell whose PosX and PosY both match, or null if none does.
		return m_boardGrid.Find(
			delegate(BoardConfig aboardGrid) 
			{
				return aboardGrid.PosX == x && aboardGrid.PosY == y;
			}
		);
	}
	#endregion Methods
}

[System.Serializable]
public class BoardConfig
{
	#region Member Variables
	public int CardId;
	public int NormalProbability;
	public int PosX;
	public int PosY;
	public int RewardValue;
	public string CardTier;
	public string RewardType;
	public int UpgradedRewardValue;
	public int UpgradeProbability;
	#endregion Member Variables

	/// <summary>
	/// Shallow copy; since every field is an int or a string, the copy can be changed without
	/// affecting the original.
	/// </summary>
	public BoardConfig Copy()
	{
		return (BoardConfig)MemberwiseClone();
	}
}
