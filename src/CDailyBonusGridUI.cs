/*
 * Runs a daily-bonus board of up to 24 reward cells. A highlight hops between unclaimed cells at
 * random until the player stops it, and the reward under it is then granted. Claimed cells,
 * upgraded ("milestone") cells, the count of claims and the spin cooldown are kept in static
 * fields and in PlayerPrefs, so they outlive the page and the session. Initialize copies the
 * config weights, restores saved state with LoadData, builds the cells and then marks upgraded and
 * claimed ones. Claim moves a cell out of the selection weights, spends a spin and, when the claim
 * count reaches a configured milestone, runs the UpgradeCell coroutine. LateUpdate grants one free
 * spin after each cooldown and swaps the claim buttons for purchase buttons while no spin is left.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// NGUI page for the daily-bonus grid. Instance is set by the first Initialize only, and it gates
/// the one-time LoadData.
/// </summary>
public class CDailyBonusGridUI : CUIPage
{    
	public GameObject m_Grid;
	public GameObject m_GridCell;
	public GameObject m_selectedGridHighlight;
	/// <summary>
	/// Set only while it is still null, so a later page instance leaves it pointing at the first
	/// one.
	/// </summary>
	public static CDailyBonusGridUI Instance;

	public UILabel m_Timer;

	/// <summary>
	/// Source of the uniform roll in GetCellForSelect, while ShuffleDictionary and the fake upgrade
	/// highlights use UnityEngine.Random.
	/// </summary>
	private System.Random m_Random = new System.Random();

	private DateTime m_RefreshDate;
	private DailyBonusGridCell m_selectedCell;
	/// <summary>
	/// Cells are laid out five per row. FillGridCellData derives x from the index modulo m_NoOfRow
	/// and y from the index divided by m_NoOfCol.
	/// </summary>
	int m_NoOfRow = 5;
	int m_NoOfCol = 5;
	/// <summary>
	/// Seconds between highlight hops, taken from the configured milliseconds in Initialize.
	/// </summary>
	float timeInterval;
	/// <summary>
	/// Player level for a Card reward. ClaimRewardPopUp sets it from the card tier and Claim reads
	/// it, so the popup must run first for the same cell.
	/// </summary>
	int lvl;

	public GameObject PopUp;

	public GameObject PopUpSilver;
	public GameObject PopUpGold;
	public GameObject PopUpCard;
	public GameObject PopUpInventory;
	public GameObject PopUpFreeSpin;

	public CDailyBonusPopUpValues m_CDailyBonusPopUpValuesSilver;
	public CDailyBonusPopUpValues m_CDailyBonusPopUpValuesGold;
	public CCardData m_CDailyBonusPopUpValuesCard;
	public CDailyBonusPopUpValues m_CDailyBonusPopUpValuesInventory;
	public CDailyBonusPopUpValues m_CDailyBonusPopUpValuesFreeSpin;

	/// <summary>
	/// End of the current spin cooldown, on the same clock as CGameTimer.serverTimeAdjusted. It is
	/// saved in PlayerPrefs as a string.
	/// </summary>
	long SpinTimeIntervalInMilliseconds;
	/// <summary>
	/// Length of the configured cooldown. It is added to the server time when a claim is made.
	/// </summary>
	long spinTimeInterval;

	public UILabel DisableCliamTimer;

	public GameObject BuyBtns;
	public GameObject ClaimBtns;

	public UISprite FillMilestoneBar;
	public UILabel spinCount;

	/// <summary>
	/// Number of claims made on the current board. It drives the milestone checks and the fill bar,
	/// and it is reset only by ResetBoard.
	/// </summary>
	static int spinCounter=0;
	/// <summary>
	/// Each claim fills 4% of the milestone bar, so 25 claims fill it: spinCounter 10 gives a
	/// fillAmount of 0.4.
	/// </summary>
	float fillBarMultipl=0.04f;

	/// <summary>
	/// Names ("x_y") of cells that milestones have upgraded, in the order they were granted. The
	/// count also tells which milestone comes next.
	/// </summary>
	private static List<string> mileStoneGrids;
	/// <summary>
	/// Selection weights of the unclaimed cells, keyed by cell name and copied from config. They
	/// are static, so removals persist while the page is closed and reopened.
	/// </summary>
	private static Dictionary<string, int> ProbabilityTable;
	/// <summary>
	/// Weights for picking the cell that a milestone upgrades. Claimed and already upgraded cells
	/// are removed from it.
	/// </summary>
	private static Dictionary<string, int> UpgradeCellProbability;
	/// <summary>
	/// Claimed cells mapped to the weight they had. The Count is compared with 24 to tell when the
	/// board is finished.
	/// </summary>
	private static Dictionary<string, int> AlreadyCalimedTable;
	/// <summary>
	/// Lets LateUpdate grant one free spin after the cooldown. Claim sets it, and LateUpdate clears
	/// it when it grants the spin.
	/// </summary>
	private static bool canUpdateSpin;


	public GameObject Info;

	public UILabel BuyBtn1;
	public UILabel BuyBtn2;
	public UILabel BuyBtn3;

	public GameObject InfoMessages;
	public GameObject InfoGrid;

	public GameObject[] spinMarks;

	/// <summary>
	/// Local y of each spin count on the milestone bar, indexed by spin count minus one. The 25
	/// entries cover milestones 1 to 25, and milestone 5 sits at -136.
	/// </summary>
	float[] spinMarkPos = new float[]{-192,-179,-164,-150,-136,-121,-107,-92,-78,-63,-49,-36,-21,-7,8,22,36,51,65,80,94,108,123,137,153};



	public UILabel heading;

	public GameObject upgrade;
	public GameObject popUpOk;
	public GameObject PopupClaim;


	public GameObject upgradeSelect;
	public TweenScale upgradeAnim;

	/// <summary>
	/// True while the highlight is hopping. It keeps SpinStart from stacking a second
	/// InvokeRepeating.
	/// </summary>
	private bool spin = false;
	public UIButton ClaimBtn;

	public ParticleSystem m_ParticalMatchRewardGold;
	public TweenPosition m_ParticalMatchRewardsTweenGold;

	public ParticleSystem m_ParticalMatchRewardSilver;
	public TweenPosition m_ParticalMatchRewardsTweenSilver;

	public ParticleSystem m_ParticalUpgaradeCell;
	public TweenPosition m_ParticalTweenUpgaradeCell;

	/// <summary>
	/// Last highlighted cell. GridSelect reads it so that the same cell is not picked twice in a
	/// row.
	/// </summary>
	string prevCell = string.Empty;
	public UIButton PopUpClaimBtn;
	public GameObject FinshPopUp;

	public GameObject ClaimPopUpUpgradedBg;


	protected override void OnStart ()
	{
		base.OnStart ();
	}

	public override void Initialize(){
		CGameFSM.Instance.p_SoundManagerInstance.FadeOutVolume(SoundType.mus_cytera_pro_cricket_menu, 1f, .5f);

		base.Initialize ();
		m_PageId = CUIPage.EUIPageId.DAILY_BONUS_GRID;
		Info.SetActive (false);

		FinshPopUp.SetActive (false);

		// The weight tables must exist before LoadData runs, because LoadData removes saved
		// claimed and upgraded cells from them. Copying only when null keeps those removals over
		// later opens.
		if (ProbabilityTable == null) {
			ProbabilityTable = new Dictionary<string, int>();
			ProbabilityTable.Clear();
		

			foreach(KeyValuePair<string, int> valuePair in DailyBonusGrid.Instance.Probability)
			{
				ProbabilityTable.Add(valuePair.Key, valuePair.Value);
			}
		}

		if (UpgradeCellProbability == null) {
			UpgradeCellProbability = new Dictionary<string, int>();
			UpgradeCellProbability.Clear();

			foreach(KeyValuePair<string, int> valuePair in DailyBonusGrid.Instance.UpgradeCellProbability)
			{
				UpgradeCellProbability.Add(valuePair.Key, valuePair.Value);
			}
		}

		// The saved board state is restored only once, by the first Initialize while Instance is
		// still null. Later opens reuse the static tables.
		if (CDailyBonusGridUI.Instance == null) {
			CDailyBonusGridUI.Instance = this;
			LoadData ();

		}
		// Converts the configured milliseconds to seconds for InvokeRepeating. For example, 250 ms
		// gives 0.25 s between hops.
		timeInterval = (float)TimeSpan.FromMilliseconds (DailyBonusGrid.Instance.GridHighlightSpeedInMilliseconds).TotalSeconds;

		m_RefreshDate = DateTime.Parse (DailyBonusGrid.Instance.RefreshDate);
		m_selectedGridHighlight.SetActive(false);
		upgradeSelect.SetActive(false);
		upgradeAnim.gameObject.SetActive(false);
		PopUp.SetActive (false);

		// The cooldown end is stored as a string so the whole long survives, since PlayerPrefs
		// integers are 32-bit. A missing key reads as "0", which means no cooldown.
		SpinTimeIntervalInMilliseconds = Convert.ToInt64 (PlayerPrefs.GetString ("SpinTimeIntervalInMilliseconds", "0"));
		// TotalSeconds turns configured milliseconds into seconds: 3600000 ms gives 3600.
		spinTimeInterval = (long)TimeSpan.FromMilliseconds (DailyBonusGrid.Instance.SpinTimeIntervalInMilliseconds).TotalSeconds;


		if (AlreadyCalimedTable == null) {
			AlreadyCalimedTable = new Dictionary<string, int>();
			AlreadyCalimedTable.Clear();
		}

		if (mileStoneGrids == null) {
			mileStoneGrids = new List<string>();
		}


		// Places the milestone markers before any upgrade, because UpgradeCell starts its particle
		// at one of these markers.
		SetMilstoneMarks ();

		FillInfoPopUp();
		// The cells must exist before the milestone and claimed marking below, which look them up
		// by name.
		FillGridCellData ();

		// Resumes an upgrade that is owed but was not granted, for example when the page closed
		// during the upgrade animation. Otherwise, if a spin is available, the highlight starts.
		if (CheckMileStoneSpinsInStart (spinCounter)) {
			StartCoroutine (UpgradeCell ());

		} else {
			if(noOfSpinAvailable>0){
				SpinStart();
			}
		}


		// Upgraded values are applied on each open because FillGridCellData rebuilds the cells
		// from config. AreadyClaimedCell then dims claimed cells and hides their milestone badge.
		GetMilestoneGridCells ();
		AreadyClaimedCell ();

		BuyBtns.SetActive (false);

		spinCount.text = "x" + Singleton<CUserInventory>.Instance.UserProfile.Spins.ToString ();

		FillMilestoneBar.fillAmount = fillBarMultipl * (float)spinCounter;

		m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
		string strPriceString = string.Empty;
		BuyBtn1.text = string.Empty;
		BuyBtn2.text = string.Empty;
		BuyBtn3.text = string.Empty; 
		// The price labels stay blank when offline or when a product is not in the store list.
		if (Singleton<NetworkManager>.Instance.IsOnline)
		{	
			IAPProduct temperoryBundle = null;
			
			if(m_productList_IAP != null)
			{	
				temperoryBundle = m_productList_IAP.Find(item=>item.productId == "40100_1"); 
				if(temperoryBundle != null)
				{	
					strPriceString = temperoryBundle.price;
					BuyBtn1.text = strPriceString;
				}
				
				strPriceString = string.Empty; 
				temperoryBundle = m_productList_IAP.Find(item=>item.productId == "40200_1"); 
				if(temperoryBundle != null)
				{	
					strPriceString = temperoryBundle.price;
					BuyBtn2.text = strPriceString;
				}
				
				strPriceString = string.Empty; 
				temperoryBundle = m_productList_IAP.Find(item=>item.productId == "40300_1"); 
				if(temperoryBundle != null)
				{	
					strPriceString = temperoryBundle.price;
					BuyBtn3.text = strPriceString;
				}
			}
		}

	}
	/// <summary>
	/// Adds one info row per configured message, copying the text into the row's first child label.
	/// </summary>
	private void FillInfoPopUp(){
		for (int i=0;i<DailyBonusGrid.Instance.InfoValues.Count;i++) {
			Transform obj = NGUITools.AddChild( InfoGrid, InfoMessages).transform;
			obj.GetChild(0).GetComponent<UILabel>().text = DailyBonusGrid.Instance.InfoValues[i];
		}
	}
	/// <summary>
	/// Local count of spins. LoadData overwrites it with the profile's spin count, and
	/// UpdateAvailableSpin changes both together.
	/// </summary>
	static int noOfSpinAvailable = 1; 

	/// <summary>
	/// Restores the claimed and milestone lists from PlayerPrefs, if they are still null, and reads
	/// the spin counters. When called from ResetBoard the lists are empty but not null, so only the
	/// counters, flag and bar are refreshed.
	/// </summary>
	void LoadData(){

		string data = PlayerPrefs.GetString ("AlreadyCalimedTable");
		// The saved format is "key,weight;" repeated, so Split leaves an empty last element. The
		// loop stops at Length-1 to skip it, and an empty string gives no entries.
		string[] arrData = data.Split(';');
		if (AlreadyCalimedTable == null) {
			AlreadyCalimedTable = new Dictionary<string, int>();
			AlreadyCalimedTable.Clear();
			for (var i=0; i<arrData.Length-1; i++) {
				AlreadyCalimedTable.Add(arrData[i].Split(',')[0],int.Parse(arrData[i].Split(',')[1]));
				// Claimed cells can be neither picked again nor upgraded.
				UpgradeCellProbability.Remove(arrData[i].Split(',')[0]);
				ProbabilityTable.Remove(arrData[i].Split(',')[0]);
		
			}
		}

		data = PlayerPrefs.GetString ("MileStoneGrids");
		arrData = data.Split(';');
		if (mileStoneGrids == null) {
			mileStoneGrids = new List<string>();
			mileStoneGrids.Clear();
			for (var i=0; i<arrData.Length-1; i++) {
				mileStoneGrids.Add(arrData[i]);
				// An upgraded cell is not offered for upgrade again.
				UpgradeCellProbability.Remove(arrData[i]);
			}
		}

		noOfSpinAvailable = Singleton<CUserInventory>.Instance.UserProfile.Spins;
		spinCounter = PlayerPrefs.GetInt ("SpinCounter",0);
		canUpdateSpin = Convert.ToBoolean(PlayerPrefs.GetInt ("canUpdateSpin",0));

		FillMilestoneBar.fillAmount = fillBarMultipl * (float)spinCounter;

		// 24 claims is the whole board.
		if(AlreadyCalimedTable.Count >= 24){
			FinshPopUp.SetActive(true);
		}

	}
	/// <summary>
	/// Acts only when all 24 cells are claimed. It restores every cell from config, clears the
	/// saved and in-memory state, and copies fresh weights from config.
	/// </summary>
	void ResetBoard(){
		if (AlreadyCalimedTable.Count >= 24) {
			for (int i=0; i<m_Grid.transform.childCount; i++) {
				m_Grid.transform.GetChild(i).GetComponent<UISprite>().alpha = 1f;
				DailyBonusGridCell resetCell = m_Grid.transform.GetChild(i).GetComponent<DailyBonusGridCell>();
				resetCell.m_CellData = DailyBonusGrid.Instance.GetCellData(resetCell.x, resetCell.y);
				resetCell.m_RewardValue.text = resetCell.m_CellData.RewardValue.ToString ();
				if(resetCell.m_CellData.RewardType == "Spin"){
					resetCell.m_RewardValue.text = resetCell.m_CellData.RewardValue > 1 ? "FREE TICKETS" : "FREE TICKET";
					resetCell.m_FreeSpin.text = "x"+resetCell.m_CellData.RewardValue.ToString();
				}
				resetCell.m_milestone.SetActive(false);
			}
			PlayerPrefs.SetString ("AlreadyCalimedTable", string.Empty);
			PlayerPrefs.SetString ("MileStoneGrids", string.Empty);
			PlayerPrefs.SetInt ("SpinCounter", 0);
			// Saved as 1 so that the pending cooldown can still grant its free spin on the new
			// board.
			PlayerPrefs.SetInt ("canUpdateSpin", 1);
			AlreadyCalimedTable.Clear ();
			mileStoneGrids.Clear ();
			spinCounter = 0;
			ProbabilityTable.Clear();
			
			foreach(KeyValuePair<string, int> valuePair in DailyBonusGrid.Instance.Probability)
			{
				ProbabilityTable.Add(valuePair.Key, valuePair.Value);
			}

			UpgradeCellProbability.Clear();
			foreach(KeyValuePair<string, int> valuePair in DailyBonusGrid.Instance.UpgradeCellProbability)
			{
				UpgradeCellProbability.Add(valuePair.Key, valuePair.Value);
			}

			// The tables are cleared but not null here, so LoadData only reloads the counters and
			// the bar.
			LoadData();
		}

	}
	/// <summary>
	/// Each flag picks which part of the state to write, so callers save only what they changed.
	/// Both lists are written as strings that LoadData can split again.
	/// </summary>
	void SaveData(bool alreadyClaimed,bool milestone,bool availableSpin,bool canspn,bool spincounter){
		string data = string.Empty;

		if (alreadyClaimed) {
			foreach (KeyValuePair<string, int> pair in AlreadyCalimedTable) {
				data += pair.Key + "," + pair.Value + ";";
			}
			PlayerPrefs.SetString ("AlreadyCalimedTable", data);
		}

		data = string.Empty;

		if (milestone) {
			for (int i=0; i<mileStoneGrids.Count; i++) {
				data += mileStoneGrids [i] + ";";
			}
			PlayerPrefs.SetString ("MileStoneGrids", data);
		}

		if (availableSpin) {
			PlayerPrefs.SetInt ("AvailableSpin", noOfSpinAvailable);
		}
		if (canspn) {
			PlayerPrefs.SetInt ("canUpdateSpin", Convert.ToInt16(canUpdateSpin));
		}
		if (spincounter) {
			PlayerPrefs.SetInt ("SpinCounter", spinCounter);
		}
	}

	/// <summary>
	/// Clears only the saved board. The static tables in memory are left as they are.
	/// </summary>
	public void ResetTableData(){
		PlayerPrefs.SetString ("AlreadyCalimedTable", string.Empty);
		PlayerPrefs.SetString ("MileStoneGrids", string.Empty);
		PlayerPrefs.SetInt ("SpinCounter", 0);
	}
	void SetMilstoneMarks(){
		for (int i=0; i<DailyBonusGrid.Instance.MileStoneSpins.Count; i++) {
			// Milestone spin counts index spinMarkPos after subtracting one. A milestone of 10
			// places its marker at y = -63.
			Vector3 spintPos = new Vector3(0,spinMarkPos[DailyBonusGrid.Instance.MileStoneSpins[i]-1],0);
			spinMarks[i].transform.localPosition = spintPos;
			spinMarks[i].transform.GetChild(0).GetComponent<UILabel>().text = DailyBonusGrid.Instance.MileStoneSpins[i] + " SPINS";
		}
	}

	/// <summary>
	/// Dims each claimed cell to alpha 0.3, hides its milestone badge and makes sure it can no
	/// longer be picked.
	/// </summary>
	void AreadyClaimedCell(){
	
		foreach (KeyValuePair<string, int> kvp in AlreadyCalimedTable) {
			Transform trans = m_Grid.transform.FindChild(kvp.Key);
			if (ProbabilityTable.ContainsKey (kvp.Key)) {
				ProbabilityTable.Remove(kvp.Key);		
			}
			DailyBonusGridCell cell = trans.GetComponent<DailyBonusGridCell>();
			trans.GetComponent<UISprite>().alpha = 0.3f;
			cell.m_milestone.SetActive(false);
		}
	}
	/// <summary>
	/// True when the claim count equals any configured milestone.
	/// </summary>
	bool CheckMileStoneSpins(int spin){
		for (int i=0; i<DailyBonusGrid.Instance.MileStoneSpins.Count; i++) {
			if(spin == DailyBonusGrid.Instance.MileStoneSpins[i]){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Also requires the i-th milestone not to be granted yet. With milestones [5, 10] and
	/// spinCounter 5, it returns true while mileStoneGrids.Count is 0 and false once it is 1.
	/// </summary>
	bool CheckMileStoneSpinsInStart(int spin){
		for (int i=0; i<DailyBonusGrid.Instance.MileStoneSpins.Count; i++) {
			if(spin == DailyBonusGrid.Instance.MileStoneSpins[i] && mileStoneGrids.Count < (i+1)){

				return true;
			}
		}
		return false;
	}



	/// <summary>
	/// Reorders the upgrade weights, then draws one cell from them by weight. A new cell is
	/// recorded and removed from the upgrade weights. The transform is returned even if the cell
	/// was already recorded, and it is null when no child has the drawn name.
	/// </summary>
	Transform SetMilstoneGridCell(){
		// ShuffleDictionary empties the dictionary it is given, so the field has to take the
		// returned copy.
		UpgradeCellProbability = ShuffleDictionary (UpgradeCellProbability);
		string selectedCell = GetCellForSelect (UpgradeCellProbability);
		Transform milstoneCell = m_Grid.transform.FindChild (selectedCell);
		if (milstoneCell != null && !mileStoneGrids.Contains (milstoneCell.name)) {
			mileStoneGrids.Add(milstoneCell.name);
			UpgradeCellProbability.Remove(selectedCell);		
		}

		return milstoneCell;
	}

	/// <summary>
	/// Applies the upgraded value to each recorded milestone cell. Only unclaimed ones show the
	/// milestone badge.
	/// </summary>
	void GetMilestoneGridCells(){
		DailyBonusGridCell cell = null;
		for (int j=0; j<mileStoneGrids.Count; j++) {
			string milstoneCell = mileStoneGrids[j];
			Transform milestoneCell =  m_Grid.transform.FindChild(milstoneCell);
			cell = milestoneCell.GetComponent<DailyBonusGridCell>();

			// Upgraded cells show their upgraded value. This runs on every open, because the cells
			// are rebuilt from config each time. The cell takes its own copy, so the config keeps
			// the normal value for the next board.
			cell.m_CellData = cell.m_CellData.Copy();
			cell.m_CellData.RewardValue = cell.m_CellData.UpgradedRewardValue;
			cell.m_RewardValue.text = cell.m_CellData.RewardValue.ToString ();
			if(!AlreadyCalimedTable.ContainsKey(milestoneCell.name)){
				cell.m_milestone.SetActive(true);
			}else{
				cell.m_milestone.SetActive(false);
			}
			// Spin rewards show a text label and an "xN" count in place of a number and a sprite.
			if(cell.m_CellData.RewardType == "Spin"){
				cell.m_RewardType.spriteName = string.Empty;
				if(cell.m_CellData.RewardValue >1 ){
					cell.m_RewardValue.text ="FREE TICKETS";
				}else{
					cell.m_RewardValue.text ="FREE TICKET";
				}
				cell.m_RewardValue.fontSize = 18;
				cell.m_FreeSpin.text = "x"+cell.m_CellData.RewardValue.ToString();
			}
		}
	}

	/// <summary>
	/// Builds one cell per board entry, capped at 24, and sets each one's label and icon from its
	/// reward type.
	/// </summary>
	void FillGridCellData ()
	{
		for (int i=0; i<DailyBonusGrid.Instance.BoardGrid.Count && i<24; i++) {
			Transform obj = NGUITools.AddChild( m_Grid, m_GridCell).transform;
			DailyBonusGridCell cell = obj.GetComponent<DailyBonusGridCell>();
			// Index 7 gives x = 7%5+1 = 3 and y = 7/5+1 = 2, so it names "3_2". Index 23 gives
			// "4_5".
			cell.x = i%m_NoOfRow +1;
			cell.y = i/m_NoOfCol +1;

	
			cell.m_CellData = DailyBonusGrid.Instance.GetCellData(cell.x, cell.y);
			cell.m_RewardValue.text = cell.m_CellData.RewardValue.ToString ();
			cell.m_FreeSpin.text = string.Empty;
			cell.m_FreeSpin.gameObject.SetActive(false);
			if (cell.m_CellData.RewardType == "Silver") {
				cell.m_RewardType.spriteName = "db_silver_coins";
			} else if (cell.m_CellData.RewardType == "Gold") {
				cell.m_RewardType.spriteName = "db_gold_coins";

			} else if (cell.m_CellData.RewardType == "Gold") {
				cell.m_RewardType.spriteName = "db_gold_coins";
			
			} else if (cell.m_CellData.RewardType == "InventorySlot") {
				cell.m_RewardType.spriteName = string.Empty;
				Debug.Log("Inventory slot cell");
			} else if (cell.m_CellData.RewardType == "Card") {
				cell.m_RewardType.spriteName = string.Empty;
				Debug.Log("Card cell");
			} else if (cell.m_CellData.RewardType == "Spin") {
				cell.m_RewardType.spriteName = string.Empty;
				if(cell.m_CellData.RewardValue >1 ){
					cell.m_RewardValue.text ="FREE TICKETS";
				}else{
					cell.m_RewardValue.text ="FREE TICKET";
				}
				cell.m_RewardValue.fontSize = 18;
				cell.m_FreeSpin.text = "x"+cell.m_CellData.RewardValue.ToString();
				cell.m_FreeSpin.gameObject.SetActive(true);
			}

			// Every lookup in this class uses this "x_y" name: the weight tables, FindChild and
			// the saved lists.
			obj.name = cell.x.ToString() + "_" + cell.y.ToString();
			cell.m_Disable.SetActive(false);
			cell.m_milestone.SetActive(false);
		}
	}

	/// <summary>
	/// Runs on each InvokeRepeating tick. It draws a cell by weight and moves the highlight onto
	/// it.
	/// </summary>
	void GridSelect()
	{
		string cellSelect = GetCellForSelect (ProbabilityTable);

		// When the draw repeats the previous cell and others are left, it draws again from a copy
		// without that cell. With a single cell left, the repeat is allowed.
		if(cellSelect == prevCell && ProbabilityTable.Count > 1){
			ProbabilityTable = ShuffleDictionary(ProbabilityTable);
			Dictionary<string, int> localTable = new Dictionary<string, int>();


			foreach(KeyValuePair<string, int> valuePair in ProbabilityTable)
			{
				localTable.Add(valuePair.Key, valuePair.Value);
			}
			localTable.Remove(cellSelect);
			cellSelect = GetCellForSelect(localTable);

		}
		prevCell = cellSelect;
		Transform cell = m_Grid.transform.FindChild(cellSelect);
		m_selectedGridHighlight.transform.position = cell.position;
		m_selectedCell = cell.GetComponent<DailyBonusGridCell>();
		m_selectedGridHighlight.SetActive(true);

		// The tick sound stops once 23 or more cells are claimed.
		if (AlreadyCalimedTable.Count < 23) {
			CGameFSM.Instance.p_SoundManagerInstance.PlaySound (SoundType.daily_bonus_grid, 1f, 1f);
		}
	}

	/// <summary>
	/// Moves entries one by one, at random, into a new dictionary, which takes them in a new
	/// insertion order. localObj is the same object as obj, so the caller's dictionary ends up
	/// empty.
	/// </summary>
	Dictionary<string, int> ShuffleDictionary(Dictionary<string, int> obj)
	{

		Dictionary<string, int> localObj =obj;
		Dictionary<string, int> shuffledDic = 
			                   new Dictionary<string, int>();
		while(localObj.Count > 0)
		{
			string item = localObj.Keys.ElementAt(UnityEngine.Random.Range(0,localObj.Count));
			int value = localObj[item];
			shuffledDic.Add(item, value);
			localObj.Remove(item);
		}   
		return shuffledDic; 
	}

	/// <summary>
	/// Draws a key with chance proportional to its weight. With {a:1, b:3} the total is 4. A roll
	/// of 0.3 passes a at 0.25 and stops at b at 1.0. An empty dictionary returns string.Empty.
	/// </summary>
	public string GetCellForSelect(Dictionary<string, int> a_elements)
	{
		double dbProbability = m_Random.NextDouble();
		
		string returnValue = string.Empty;
		
		double total = 0;
		foreach(KeyValuePair<string, int> item in a_elements)
		{
			total += item.Value;
		}

		double sum=0;
		
		foreach (KeyValuePair<string, int> p in a_elements)
		{
			sum = sum + (p.Value/total);
			if (dbProbability < sum) { returnValue = p.Key; break; }
		}
		return returnValue;
	}


	protected override void OnStop()
	{
		base.OnStop();
	}

	/// <summary>
	/// Closes the page. When online, with the superstar flags set and this page not opened from the
	/// main menu, it opens the superstar page if needed and saves the UTC time.
	/// </summary>
	public void OnCloseButtonClicked()
	{
		CGameFSM.Instance.p_SoundManagerInstance.FadeOutVolume(SoundType.mus_cytera_pro_cricket_menu, .5f, 1f);
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.DAILY_BONUS_GRID);
		Singleton<IXVANIAEventPost>.Instance.PostNavigationAction ("daily_bonus_popup_close", "daily_bonus_screen", "main_menu", string.Empty);

		if (Singleton<NetworkManager>.Instance.IsOnline && CGameSettings.isSuperStarOfTheDayValues && !(CGameSettings.isDailyBonusFromMainMenu)) {
			if (!CGameSettings.isSuperStarOfTheDay) {
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY,null);
				PlayerPrefs.SetString("SOTDTimeSpane", System.DateTime.Now.ToUniversalTime().ToString());
			}

			CGameSettings.isDailyBonusFromMainMenu = false;
		}
	}

	/// <summary>
	/// Starts the highlight only when no spin is running and fewer than 24 cells are claimed.
	/// Otherwise it hides the highlight.
	/// </summary>
	public void SpinStart(){
		if (spin)
						return;
		if (AlreadyCalimedTable.Count < 24) {	
			spin = true;
			InvokeRepeating ("GridSelect", timeInterval, timeInterval);
		}
		else
			m_selectedGridHighlight.SetActive(false);
	}

	/// <summary>
	/// Stops the hopping on the current cell and shows the reward popup half a second later. The
	/// claim button stays disabled until Claim or UpgradeCell enables it again.
	/// </summary>
	public void OnSpinStop()
	{
	
		if (m_selectedCell != null && spin) {
			CancelInvoke("GridSelect");
			string cellDataName = m_selectedCell.m_CellData.PosX + "_" + m_selectedCell.m_CellData.PosY;
			// Returns early for a cell that is already claimed.
			if (AlreadyCalimedTable.Count > 24 || AlreadyCalimedTable.ContainsKey (cellDataName))
				return;
			spin = false;
			ClaimBtn.isEnabled = false;
	
			Invoke("ClaimRewardPopUp",0.5f);

			Singleton<ShephzMACalls>.Instance.EventTrack ("ACTIVITY", "Daily_Bonus", "Claim");
		}	

	}

	/// <summary>
	/// Shows the popup panel that matches the reward type and fills it with the reward value.
	/// Upgraded cells get the upgraded background.
	/// </summary>
	void ClaimRewardPopUp(){

		string rewardType = m_selectedCell.m_CellData.RewardType;
		PopUp.SetActive (true);
		upgrade.SetActive (false);
		popUpOk.SetActive (false);
		PopupClaim.SetActive (true);
		heading.text = "YOU WON!";
		PopUpClaimBtn.isEnabled = true;
		string milestoneCheck = m_selectedCell.m_CellData.PosX + "_" + m_selectedCell.m_CellData.PosY;

		if (mileStoneGrids.Contains(milestoneCheck)) {
			ClaimPopUpUpgradedBg.SetActive(true);	
		}else{
			ClaimPopUpUpgradedBg.SetActive(false);
		}

		switch (rewardType) {
		case "Silver":
			
			PopUpSilver.SetActive(true);
			PopUpGold.SetActive(false);
			PopUpCard.SetActive(false);
			PopUpInventory.SetActive(false);
			PopUpFreeSpin.SetActive(false);
			m_CDailyBonusPopUpValuesSilver.SetParameter(m_selectedCell.m_CellData.RewardValue.ToString());


			break;
		case "Gold":
			PopUpSilver.SetActive(false);
			PopUpGold.SetActive(true);
			PopUpCard.SetActive(false);
			PopUpInventory.SetActive(false);
			PopUpFreeSpin.SetActive(false);
			m_CDailyBonusPopUpValuesGold.SetParameter(m_selectedCell.m_CellData.RewardValue.ToString());
			break;
		case "InventorySlot":
			PopUpSilver.SetActive(false);
			PopUpGold.SetActive(false);
			PopUpCard.SetActive(false);
			PopUpInventory.SetActive(true);
			PopUpFreeSpin.SetActive(false);
			break;
		case "Card":
			PopUpSilver.SetActive(false);
			PopUpGold.SetActive(false);
			PopUpCard.SetActive(true);
			PopUpInventory.SetActive(false);
			PopUpFreeSpin.SetActive(false);
			// Maps the card tier (any case) to a level: legendary 12, platinum 9, gold 6, silver
			// 3, bronze 0. Any other tier leaves lvl as it was.
			if(m_selectedCell.m_CellData.CardTier.ToLower()=="legendary")
			{
				lvl = 12;
			}else if(m_selectedCell.m_CellData.CardTier.ToLower()=="platinum"){
				lvl = 9;
			}else if(m_selectedCell.m_CellData.CardTier.ToLower()=="gold"){
				lvl = 6;
			}else if(m_selectedCell.m_CellData.CardTier.ToLower()=="silver"){
				lvl = 3;
			}else if(m_selectedCell.m_CellData.CardTier.ToLower()=="bronze"){
				lvl = 0;
			}
			
			CPlayerData playerdata = Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(m_selectedCell.m_CellData.CardId, lvl);
			m_CDailyBonusPopUpValuesCard.SetDataToCard(playerdata, 0);

			break;
		
		case "Spin":
			PopUpSilver.SetActive(false);
			PopUpGold.SetActive(false);
			PopUpCard.SetActive(false);
			PopUpInventory.SetActive(false);
			PopUpFreeSpin.SetActive(true);
			m_CDailyBonusPopUpValuesFreeSpin.SetParameter(m_selectedCell.m_CellData.RewardValue.ToString());
			break;
		default:
			Debug.Log("Somthing went really wrong at "+rewardType);
			break;
		}
	
	
	}

	public void StopParticalSimulation(ParticleSystem a_ParticalSystem)
	{
		a_ParticalSystem.Stop ();
		a_ParticalSystem.GetComponent<TweenPosition>().ResetToBeginning();
	}
	private List<IAPProduct> temperoryList = null;
	private List<IAPProduct> m_productList_IAP = null;
	int loopBreaker=0;


	/// <summary>
	/// Grants the highlighted reward and records the claim. It then starts the cooldown, spends one
	/// spin and either starts a milestone upgrade or restarts the highlight.
	/// </summary>
	public void Claim()
	{	
		string rewardType = m_selectedCell.m_CellData.RewardType;
		string cellDataName = m_selectedCell.m_CellData.PosX + "_" + m_selectedCell.m_CellData.PosY;
		switch(rewardType)
		{
		case "Silver":
			Singleton<CUserInventory>.Instance.UserProfile.AddDust( m_selectedCell.m_CellData.RewardValue);
			CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust (Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
			m_ParticalMatchRewardSilver.Play();
			m_ParticalMatchRewardsTweenSilver.PlayForward();
			CMainMenuPage.Instance.m_TopBarScriptScript.StartSilverAnimation();

			Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo ("silver", m_selectedCell.m_CellData.RewardValue.ToString(), "reward", "durable", "daily_bonus", Singleton<CUserInventory>.Instance.UserProfile.Dust.ToString(), Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel.ToString(), 5, "upgrade_silver", "1", string.Empty);
			break;
		case "Gold":
			Singleton<CUserInventory>.Instance.UserProfile.AddGold( m_selectedCell.m_CellData.RewardValue);
			CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust (Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
			Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo ("gold", m_selectedCell.m_CellData.RewardValue.ToString(), "reward", "durable", "daily_bonus", Singleton<CUserInventory>.Instance.UserProfile.Dust.ToString(), Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel.ToString(), 5, "upgrade_gold", "1", string.Empty);

			m_ParticalMatchRewardGold.Play();
			m_ParticalMatchRewardsTweenGold.PlayForward();
			CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();

			Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			break;
		case "InventorySlot":
			Singleton<CUserInventory>.Instance.BuyInventorySlots( m_selectedCell.m_CellData.RewardValue);


			CMainMenuPage.Instance.m_TopBarScriptScript.StartInventorySlotAnimation (false);
			CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseInventryCount (Singleton<CUserInventory>.Instance.GetInventoryItemCount(), Singleton<CUserInventory>.Instance.GetInventorySlots());
			break;
		case "Card":
			Singleton<CUserInventory>.Instance.BuyItem(m_selectedCell.m_CellData.CardId,lvl);
			Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			break;
		case "Spin": 
			UpdateAvailableSpin( m_selectedCell.m_CellData.RewardValue);
			Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo ("free_spin", m_selectedCell.m_CellData.RewardValue.ToString(), "reward", "durable", "daily_bonus", Singleton<CUserInventory>.Instance.UserProfile.Dust.ToString(), Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel.ToString(), 5, "upgrade_free_spin", "1", string.Empty);
			break;
		default:
			Debug.Log("Somthing went really wrong at "+rewardType);
			break;
		}

		// The indexer needs the key still in ProbabilityTable, so this has to run before the
		// Remove below. The cell's weight is kept as the saved value.
		AlreadyCalimedTable.Add (cellDataName, ProbabilityTable [cellDataName]);

		if (ProbabilityTable.ContainsKey (cellDataName))
						ProbabilityTable.Remove (cellDataName);

		if(UpgradeCellProbability.ContainsKey(cellDataName))
			UpgradeCellProbability.Remove (cellDataName);

		// Starts the cooldown, which ends at the current server time plus the configured interval.
		SpinTimeIntervalInMilliseconds = CGameTimer.Instance.serverTimeAdjusted + spinTimeInterval;
		PlayerPrefs.SetString ("SpinTimeIntervalInMilliseconds", "" + SpinTimeIntervalInMilliseconds);

		// Counts the claim before the milestone check, so the 5th claim matches a milestone of 5.
		spinCounter++; 
		UpdateAvailableSpin (-1);

		if (CheckMileStoneSpins(spinCounter)) {
	
			ClaimBtn.isEnabled = false;
			StartCoroutine(UpgradeCell());
		} else {
			ClaimBtn.isEnabled = true;
			if (noOfSpinAvailable > 0) {
				SpinStart ();
			} 
		}
		// Lets LateUpdate grant one free spin once this cooldown ends.
		canUpdateSpin = true;
		PopUpClaimBtn.isEnabled = false;
		AreadyClaimedCell ();

		Invoke ("CloseClaimPopup", 0.5f);
		m_selectedGridHighlight.SetActive (false);
		SaveData (true, true, true,true,true);

		m_selectedCell = null;

		FillMilestoneBar.fillAmount = fillBarMultipl * (float)spinCounter;
		if(AlreadyCalimedTable.Count >= 24){
			FinshPopUp.SetActive(true);
		}

		Debug.Log ("------------------------" + spinCounter);


		Singleton<IXVANIAEventPost>.Instance.PostGameActions ("daily_bonus", "spin", "reward", Singleton<CUserInventory>.Instance.UserProfile.Spins.ToString () + "_"+spinCounter, "0", string.Empty);
	}

	void CloseClaimPopup(){
		PopUp.SetActive (false);
	}

	/// <summary>
	/// Grants a milestone upgrade. It starts a particle at this milestone's marker and draws the
	/// cell to upgrade. If none is found it resumes spinning. Otherwise it plays five fake
	/// highlights, a pulse and the particle flight, then applies and saves the upgrade.
	/// </summary>
	IEnumerator UpgradeCell(){

		// The marker index is the count of upgrades already granted, read before
		// SetMilstoneGridCell adds the new one.
		m_ParticalUpgaradeCell.transform.position = spinMarks [mileStoneGrids.Count].transform.position;
		yield return new WaitForSeconds(0.1f);
		
		Transform milstoneCell = SetMilstoneGridCell ();
		if (milstoneCell == null) {
			ClaimBtn.isEnabled = true;
			if (noOfSpinAvailable > 0) {
				SpinStart();
			}
			yield break;
		}
		m_ParticalTweenUpgaradeCell.worldSpace = true;
		m_ParticalTweenUpgaradeCell.to = milstoneCell.position;
		m_ParticalTweenUpgaradeCell.from = m_ParticalUpgaradeCell.transform.position;
		InvokeRepeating ("BlinkFillBar", 0, 0.1f);
		if (milstoneCell != null) {
			// Five random unclaimed cells for half a second each, so about 2.5 s pass before the
			// real cell is shown.
			for(int i=0;i<5;i++){
				int localCounter = UnityEngine.Random.Range(0,ProbabilityTable.Count);
				string cellSelect = ProbabilityTable.ElementAt(localCounter).Key;
				Transform cell = m_Grid.transform.FindChild(cellSelect);
				upgradeSelect.transform.position = cell.position;
				upgradeSelect.SetActive(true);
				yield return new WaitForSeconds(0.5f);

			}

			upgradeSelect.transform.position = milstoneCell.position;
			yield return new WaitForSeconds(0.5f);
			// Reset so that UpgradeScaleAnimationStart and UpgradeHalfAnimationDone give three
			// full pulses.
			animcounter=0;
			upgradeAnim.transform.position = milstoneCell.position;
			StartUpgradeAnimation ();
			UpgradeScaleAnimationStart ();
			yield return new WaitForSeconds(1.5f);
			m_ParticalUpgaradeCell.Play();
			m_ParticalTweenUpgaradeCell.PlayForward();
			CancelInvoke("BlinkFillBar");
			// Re-shown after blinking, since the blink may have left the bar hidden.
			FillMilestoneBar.gameObject.SetActive(true);
			yield return new WaitForSeconds(1f);


			GetMilestoneGridCells();
		
			PopUp.SetActive(false);
			ClaimBtn.isEnabled = true;
			m_selectedCell = null;
			SaveData(true, true, true,true,true);

		}
		if (noOfSpinAvailable > 0) {
			SpinStart();
		} 


	}

	/// <summary>
	/// Toggles the bar each time it is invoked. UpgradeCell runs it every 0.1 s during the upgrade.
	/// </summary>
	void BlinkFillBar(){
		FillMilestoneBar.gameObject.SetActive (!FillMilestoneBar.gameObject.activeSelf);
	}

	public void StartUpgradeAnimation(){
		upgradeSelect.SetActive(false);

		
		if(upgradeAnim != null)
		{
			NGUITools.SetActive(upgradeAnim.gameObject, true);
			upgradeAnim.ResetToBeginning();
			upgradeAnim.PlayForward();
		}	

		
	}
	int animcounter=0;
	/// <summary>
	/// First half of a pulse, scaling from 1 to 1.5. The onFinished handler is added as one-shot,
	/// so each tween end fires the next step once.
	/// </summary>
	public void UpgradeScaleAnimationStart(){
		animcounter++;
		Vector3 fromScale = new Vector3(1,1,1);
		Vector3 toScale = new Vector3(1.5f,1.5f,1.5f);
		upgradeAnim.from = fromScale;
		upgradeAnim.to = toScale;
		upgradeAnim.ResetToBeginning();
		upgradeAnim.PlayForward();
		
		EventDelegate.Add(upgradeAnim.onFinished, UpgradeHalfAnimationDone, true);
	}
	
	/// <summary>
	/// Second half of the pulse, back to scale 1. After the third pulse it hides the animation
	/// instead of chaining another one.
	/// </summary>
	public void UpgradeHalfAnimationDone()
	{
		Vector3 fromScale = new Vector3(1.5f,1.5f,1.5f);
		Vector3 toScale = new Vector3(1f,1f,1f);
		upgradeAnim.from = fromScale;
		upgradeAnim.to = toScale;
		upgradeAnim.ResetToBeginning();
		upgradeAnim.PlayForward();
		if(animcounter<3){
			EventDelegate.Add(upgradeAnim.onFinished, UpgradeScaleAnimationStart, true);
		}else{
			EventDelegate.Add(upgradeAnim.onFinished, upgradeScaleAnimDone, true);
		}
		
	}
	public void upgradeScaleAnimDone()
	{
		NGUITools.SetActive(upgradeAnim.gameObject, false);
	}

	/// <summary>
	/// Each frame it refreshes the timers and picks the button set: purchase buttons while the
	/// cooldown runs and no spin is left, claim buttons otherwise.
	/// </summary>
	void LateUpdate()
	{
		m_Timer.text = " " + CGameTimer.Instance.GetTimeLeftForDailyBonus(m_RefreshDate.ToUniversalTime());

		if (SpinTimeIntervalInMilliseconds > CGameTimer.Instance.serverTimeAdjusted && noOfSpinAvailable <= 0) {
		
			BuyBtns.SetActive(true);
			ClaimBtns.SetActive(false);
		} else {
			BuyBtns.SetActive(false);
			ClaimBtns.SetActive(true);
			// Grants one free spin when the cooldown ends, at most once per claim, because the
			// flag is cleared. The highlight starts only if that leaves exactly one spin.
			if(SpinTimeIntervalInMilliseconds <= CGameTimer.Instance.serverTimeAdjusted && canUpdateSpin){
				canUpdateSpin = false;
				UpdateAvailableSpin(1);	

				if(noOfSpinAvailable==1){
					SpinStart();
				}	
				
			}
		}

		if(ClaimBtn.isEnabled){
			ClaimBtn.defaultColor = Color.white;
		}

		DisableCliamTimer.text = CGameTimer.Instance.GetTimeLeftDailySpin (SpinTimeIntervalInMilliseconds);
	}

	/// <summary>
	/// Maps the button name to a store product and asks the in-app manager to buy it. Unknown names
	/// do nothing.
	/// </summary>
	public void Buy(string no){
		switch (no) {
		case "Buy1":
			if (Singleton<CInAppManager>.Instance != null) {
				Singleton<CInAppManager>.Instance.PurchaseConsumable ("40100_1");
			}
			break;
		case "Buy2":
			if (Singleton<CInAppManager>.Instance != null) {
				Singleton<CInAppManager>.Instance.PurchaseConsumable ("40200_1");
			}
			break;
		case "Buy3":
			if (Singleton<CInAppManager>.Instance != null) {
				Singleton<CInAppManager>.Instance.PurchaseConsumable ("40300_1");
			}
			break;		
		}

	}

	/// <summary>
	/// Purchase callback: element 0 is the product id and element 1 is the success flag. A success
	/// adds 3, 10 or 25 spins, depending on the product.
	/// </summary>
	public void OnItemPurchased(object[] a_arrObj)
	{
		string a_ProductId = a_arrObj[0].ToString();
		bool a_DidSucceed = (bool)a_arrObj[1];

		string a_Error = string.Empty;

		// The price and currency for the payment event come from the list loaded in Initialize.
		IAPProduct temperoryBundle = m_productList_IAP.FirstOrDefault(item => item.productId == a_ProductId);
		DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + a_ProductId + " : a_DidSucceed = " + a_DidSucceed + " : a_Error = " + a_Error, 0, DebugCategory.ALL);
		if(a_DidSucceed)
		{
			if(a_ProductId == "40100_1")
			{
				UpdateAvailableSpin(3);
				Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo ("ticket_pack_1", "3", temperoryBundle.price, temperoryBundle.currencyCode, "db_spin");
				
			} else if(a_ProductId=="40200_1"){
				UpdateAvailableSpin(10);
				Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo ("ticket_pack_2", "10", temperoryBundle.price, temperoryBundle.currencyCode, "db_spin");
				
			}else if(a_ProductId=="40300_1"){
				UpdateAvailableSpin(25);
				Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo ("ticket_pack_3", "25", temperoryBundle.price, temperoryBundle.currencyCode, "dailybonus");
			}
		}
		// Restarts the highlight only when more than one spin is available.
		if(noOfSpinAvailable >1 ){

			SpinStart();
		}
	}

	public void DailBonusInfo(){
		Info.SetActive (true);

		Singleton<IXVANIAEventPost>.Instance.PostNavigationAction ("daily_bonus_info_icon", "DAILY_BONUS", "daily_bonus_popup", "daily_bonus_popup");
	}
	public void DailBonusInfoOk(){
		Info.SetActive (false);
	}

	/// <summary>
	/// Changes the spin count by the given amount (negative to spend) in both the local counter and
	/// the profile. It saves locally, syncs the profile and then shows the profile's count.
	/// </summary>
	void UpdateAvailableSpin(int spincount){
		noOfSpinAvailable += spincount;
		spinCount.text = "x" + noOfSpinAvailable.ToString ();
		SaveData (false, false, true,true,false);
		Singleton<CUserInventory>.Instance.UserProfile.UpdateSpin (spincount);
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
		spinCount.text = "x" + Singleton<CUserInventory>.Instance.UserProfile.Spins.ToString ();
	}

	/// <summary>
	/// Resets the finished board and resumes spinning if spins are left.
	/// </summary>
	public void FinishPopUpOK()
	{
		ResetBoard ();
		FinshPopUp.SetActive(false);
		if (noOfSpinAvailable > 0) {
			SpinStart ();
		} 
	}
}
