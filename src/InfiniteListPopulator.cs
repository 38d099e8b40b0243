/*
 * Shows a long list of player or inventory cards with a fixed pool of at most 24 card objects
 * under a UIGrid in a scroll view. CreateCardList turns its input into an ArrayList and calls
 * InitTableView. That rebuilds the pool from the grid's children, binds cards to data from the
 * start index onward, and records which pool slot holds which data index in dataTracker.
 * ItemIsInvisible is given a pool slot whose card has left the view. It moves cards that are out
 * of view one pool height up or down and rebinds them to the data index poolSize away. Click and
 * press callbacks turn display indices, which count section headers, back into data indices before
 * raising the events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class InfiniteListPopulator : MonoBehaviour {
	/// <summary>
	/// Listeners get data indices with section headers already taken out by GetRealIndexForItem.
	/// </summary>
	public delegate void InfiniteItemIsClicked (int itemDataIndex);
	public delegate void InfiniteItemIsPressed (int itemDataIndex, bool isDown);
	
	public event InfiniteItemIsPressed InfiniteItemIsPressedEvent;
	public event InfiniteItemIsClicked InfiniteItemIsClickedEvent;
	
	/// <summary>
	/// Tags read in Start and ItemIsInvisible to tell a card from a section header.
	/// </summary>
	private const string listItemTag = "listItem";
	private const string listSectionTag = "listSection";

    /// <summary>
    /// Set by InitTableViewImp and at the edges of the recycling scans in ItemIsInvisible.
    /// </summary>
    private int scrollCursor = 0;
	public Transform itemPrefab;
	public UIGrid table;
	public UIScrollView draggablePanel;
	public bool enableLog = true;
	
	/// <summary>
	/// Replaced in Start by the grid's cell size; only cellHeight is used for moving cards.
	/// </summary>
	private float cellWidth = 94;
	private float cellHeight = 380;
	/// <summary>
	/// RefreshPool sets this back to 24 each time the pool is rebuilt.
	/// </summary>
	private int poolSize = 24;
	public List<Transform> itemsPool = new List<Transform>();
	/// <summary>
	/// Integer division gives extraBuffer/2 = 11, how far behind or ahead ItemIsInvisible starts
	/// looking for cards to recycle.
	/// </summary>
	private int extraBuffer = 23;
	
	private int startIndex = 0;
	private int numberOfSections = 0;
	
	/// <summary>
	/// Maps each bound data index to the itemNumber, which is the pool slot, of the card showing
	/// it. Hashtable.Add throws on a duplicate key, so a data index can be tracked only once.
	/// </summary>
	private Hashtable dataTracker = new Hashtable();
	private ArrayList originalData = new ArrayList();
	private ArrayList dataList = new ArrayList();

	/// <summary>
	/// Set by the CreateCardList overloads; true means cards get inventory handlers and no buy
	/// button.
	/// </summary>
	private bool isFromInventory = false;
    private List<CInventoryItem> m_ListInventory;
    private List<long> selectedList;
	
	/// <summary>
	/// Columns per row: 24 pool cards / 4 = 6 rows, so a recycled card moves 24 * cellHeight / 4,
	/// for example 2280 units with a 380 cell height.
	/// </summary>
	private int gridSize = 4;

	/// <summary>
	/// Display indices where section headers sit; GetJumpIndexForItem and GetRealIndexForItem
	/// assume they are in ascending order.
	/// </summary>
	private List<int>sectionsIndices = new List<int>();

	/// <summary>
	/// Copies the cell size from the grid and checks that the prefab carries the item tag.
	/// </summary>
	void Start () {
		cellWidth = table.cellWidth;
		cellHeight = table.cellHeight;
		if(itemPrefab == null)
			Debug.LogError("InfiniteListPopulator:: itemPrefab is not assigned");
		else if(itemPrefab.tag != listItemTag)
			Debug.LogError("InfiniteListPopulator:: itemPrefab tag should be "+listItemTag);
	}

    /// <summary>
    /// The local dataList hides the field; InitTableView copies it into the field.
    /// </summary>
    public void CreateCardList( List<CPlayerData> p_list)
    {
        isFromInventory = false;
        ArrayList dataList = new ArrayList();
        for(int i=0;i<p_list.Count;i++)
        {
            	dataList.Add(p_list[i]);
        }
        InitTableView( dataList, 0);
        draggablePanel.panel.Refresh();

        // When the panel is active, the net effect is a disable followed by an enable, so its
        // components' OnDisable and OnEnable run again after the refresh.
        if (draggablePanel.gameObject.activeInHierarchy)
        {
            draggablePanel.gameObject.SetActive(true);
            draggablePanel.gameObject.SetActive(false);
            draggablePanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stored here and handed to each card's CCardCDMHandler in PopulateListItemWithIndex.
    /// </summary>
    public void SetPreviousSelectedList(List<long> a_list)
    {
        this.selectedList = a_list;
    }

    public void CreateCardList(List<CInventoryItem> p_list,List<long> a_list)
    {
        SetPreviousSelectedList(a_list);
        CreateCardList(p_list);
    }

    public void Remove(long a_placeHolderId)
    {
    }
    /// <summary>
    /// m_ListInventory is indexed with the same data index as dataList, so both lists keep the
    /// input's order.
    /// </summary>
    public void CreateCardList(List<CInventoryItem> p_list)
	{
		isFromInventory = true;
		m_ListInventory = p_list;
		ArrayList dataList = new ArrayList();

        //if in World Tour Team Select then we need the entire list and not just the player part does not have info
        if (CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE)
        {
            // In every state except world tour team select, only the CPlayerData is stored.
            // PopulateListItemWithIndex checks the same state to pick its cast, so the state must
            // not change between creating and binding the cards.
            for (int i = 0; i < p_list.Count; i++)
            {
                dataList.Add(p_list[i].m_Player);
            }
        }
        else
        {
            for (int i = 0; i < p_list.Count; i++)
            {
                dataList.Add(p_list[i]);
            }
        }
		InitTableView( dataList, 0);

		DebugUtils.Log("dataList Count : " + dataList.Count);
	}
	
	/// <summary>
	/// Binds one card to dataList[dataIndex]. Outside team select the card gets the player with
	/// placeholder id 0; in team select it gets the inventory item's player and placeholder id.
	/// </summary>
	private void PopulateListItemWithIndex (Transform item, int dataIndex)
	{
        if (CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE)
        {
            item.GetComponent<CCardData>().SetDataToCard(dataList[dataIndex] as CPlayerData, 0);
        }
        else
        {
            item.GetComponent<CCardData>().SetDataToCard((dataList[dataIndex] as CInventoryItem).m_Player, (dataList[dataIndex] as CInventoryItem).m_PlaceHolderId);
        }
		// Inventory lists hide the buy button; plain player lists show it.
		item.GetComponent<CCardData>().EnableBuyButton(!isFromInventory);

		CCardCDMHandler handler =  item.gameObject.GetComponent<CCardCDMHandler>();
		// Only inventory lists set up the handler, which reads m_ListInventory at the same data
		// index.
		if(handler != null && isFromInventory)
		{
			handler.setAsCard();
            handler.setInventoryItem(m_ListInventory[dataIndex],this.selectedList);
			handler.ShowProcessing( m_ListInventory[dataIndex].m_process );
		}
	}
	
	/// <summary>
	/// Takes a data index and stores its display index, counting section headers, for
	/// RefreshTableView to start from.
	/// </summary>
	public void SetStartIndex(int inStartIndex){
		startIndex = GetJumpIndexForItem(inStartIndex);
	}
	
	public void SetOriginalData(ArrayList inDataList){
		originalData = new ArrayList(inDataList);	
	}
	
	public void SetSectionIndices(List<int>inSectionsIndices){
		numberOfSections = inSectionsIndices.Count;
		sectionsIndices = inSectionsIndices;
	}
	
	/// <summary>
	/// Rebuilds from the last data given, starting at startIndex; it only warns, and still
	/// rebuilds, when there is no data.
	/// </summary>
	public void RefreshTableView()
	{
		if(enableLog){
			if(originalData == null || originalData.Count == 0){
				Debug.LogWarning("InfiniteListPopulator.InitTableView() trying to refresh with no data");
			}
		}
		InitTableView(originalData, startIndex);
	}

	public void InitTableView(ArrayList inDataList, int inStartIndex)
    {
		InitTableViewImp(inDataList, inStartIndex);
	}

	/// <summary>
	/// Data indices from inStartIndex onward are bound to pool slots 0, 1, 2… until the data ends
	/// or GetItemFromPool returns null past slot 23. Pool cards left unbound stay inactive from
	/// RefreshPool.
	/// </summary>
	private void InitTableViewImp(ArrayList inDataList, int inStartIndex)
	{
		// Rebuilding the pool first resets every card's itemNumber and hides it, before new
		// bindings go into the cleared tracker.
		RefreshPool();
		
		startIndex = inStartIndex;
        scrollCursor = inStartIndex;
	
		dataTracker.Clear();
		
		originalData = new ArrayList(inDataList);
		dataList = new ArrayList(inDataList);
		
		int itemNumber = 0;
		for(int i = startIndex; i < dataList.Count; i++)
        {				
			Transform item = GetItemFromPool(itemNumber);
			if(item != null)
            {
				InitListItemWithIndex(item, i, itemNumber);
				itemNumber ++;
			}
            else
            {
                break;
            }
		}
		DebugUtils.Log("====> Count = " + dataList.Count);

        // Called by method name through Unity's Invoke, 0.1 s later, so renaming
        // InvokeRepositionList breaks it without a compile error.
        Invoke("InvokeRepositionList", 0.1f);
	}

    /// <summary>
    /// Lays the grid out again and sets the scroll view back to the top by zeroing the drag amount,
    /// this object's position and the panel's clip offset.
    /// </summary>
    private void InvokeRepositionList()
    {
        table.Reposition();
		draggablePanel.SetDragAmount(0f, 0f, false);
		transform.localPosition = Vector3.zero;
		draggablePanel.GetComponent<UIPanel>().clipOffset = Vector2.zero; 
	}
	
	/// <summary>
	/// Here item is itemsPool[poolIndex], so the tracker entry maps dataIndex to the itemNumber
	/// that RefreshPool gave this card.
	/// </summary>
	private void InitListItemWithIndex (Transform item, int dataIndex, int poolIndex){
		item.GetComponent<InfiniteItemBehavior>().itemDataIndex = dataIndex;
		item.GetComponent<InfiniteItemBehavior>().listPopulator = this;
		item.GetComponent<InfiniteItemBehavior>().panel = draggablePanel.GetComponent<UIPanel>();
		
		item.name = "card" + dataIndex;
		
		PopulateListItemWithIndex(item, dataIndex);
		dataTracker.Add(itemsPool[poolIndex].GetComponent<InfiniteItemBehavior>().itemDataIndex, itemsPool[poolIndex].GetComponent<InfiniteItemBehavior>().itemNumber);
	}
	
	/// <summary>
	/// Moves a recycled card one pool height and rebinds it from oldIndex to newIndex. A card going
	/// to a lower index moves up (+y), to a higher index moves down.
	/// </summary>
	private void PrepareListItemWithIndex (Transform item, int newIndex, int oldIndex){
		
		if(newIndex < oldIndex){
			item.localPosition += new Vector3(0f, poolSize * cellHeight / gridSize, 0f);
		}
		else{
			item.localPosition -= new Vector3(0f, poolSize * cellHeight / gridSize, 0f);
		}
		
		item.GetComponent<InfiniteItemBehavior>().itemDataIndex = newIndex;
		item.name = "card" + newIndex;
		PopulateListItemWithIndex(item, newIndex);
		// Adds before removing because the slot number is read through oldIndex. newIndex must not
		// be tracked already, or Add throws.
		dataTracker.Add(newIndex, dataTracker[oldIndex]);
		dataTracker.Remove(oldIndex);
	}
	
	private bool isUpdatingList = false;
	
	/// <summary>
	/// itemNumber is a pool slot. Both scans can run in one call and move several cards in it.
	/// </summary>
	public IEnumerator ItemIsInvisible(int itemNumber){
	
		// When a previous call has set the flag, this waits one frame and then goes on.
		if(isUpdatingList){ //don't want to fire concurrent updates
			yield return null;	
		}
		
		isUpdatingList = true;
		
		// With 24 items or fewer every item has its own card, so nothing is recycled.
		if(dataList.Count > poolSize){ //don't need to update if we don't have enough items
			
			Transform itemToUpdate = itemsPool[itemNumber];
			int itemDataIndex = 0;
			
			if(itemToUpdate.tag == listItemTag)
				itemDataIndex = itemToUpdate.GetComponent<InfiniteItemBehavior>().itemDataIndex;
			
			if(itemToUpdate.tag == listSectionTag)
				itemDataIndex = itemToUpdate.GetComponent<InfiniteSectionBehavior>().itemDataIndex;
			
			int targetIndex = 0;
			InfiniteItemBehavior itemTestVisible = null;
			InfiniteSectionBehavior sectionTestVisible = null;
			
			// If the next data index is visible, the list has scrolled forward. Cards at least 11
			// indices behind this one that are out of view move to index + 24. Example: index 30
			// scans from 19 down, and a hidden card at 19 becomes 43.
			if(dataTracker.ContainsKey(itemDataIndex + 1)){ //check if item is the 2nd oldest
				
				itemTestVisible = itemsPool[(int)dataTracker[itemDataIndex + 1]].GetComponent<InfiniteItemBehavior>();
				sectionTestVisible = itemsPool[(int)dataTracker[itemDataIndex + 1]].GetComponent<InfiniteSectionBehavior>();
				
				if((itemTestVisible != null && itemTestVisible.verifyVisibility()) || (sectionTestVisible != null && sectionTestVisible.verifyVisibility())){
					
					targetIndex = itemDataIndex - extraBuffer/2; //get buffer quantity before the current index
					
					// The scan stops at the first untracked index below targetIndex and puts
					// scrollCursor just before the current item.
					if(dataTracker.ContainsKey(targetIndex)){ //IDs are sequential, so targetIndex might not exist (if less than 0)
						
						//iterate backwards looking for items that are out of the attribute view (1 or more)
						for(int i = targetIndex; i >= 0; i--){
							if(dataTracker.ContainsKey(i)){
								itemTestVisible = itemsPool[(int)dataTracker[i]].GetComponent<InfiniteItemBehavior>();
								sectionTestVisible = itemsPool[(int)dataTracker[i]].GetComponent<InfiniteSectionBehavior>();
								if((itemTestVisible != null && !itemTestVisible.verifyVisibility())  || (sectionTestVisible != null && !sectionTestVisible.verifyVisibility())){
									//this item is out of bounds, so we can update it
									
									itemToUpdate = itemsPool[(int)dataTracker[i]];	
									
									//but make sure the data list has the next item or else we will crash at the end of the list
									if(i + poolSize < dataList.Count && i > -1)
										PrepareListItemWithIndex(itemToUpdate, i + poolSize, i);
								}
							}
							else{
								scrollCursor = itemDataIndex - 1;
								break;
							}
						}
					}
				}	
			}	
			// If the previous data index is visible, the list has scrolled back. Only the item
			// behaviour is checked here, not a section header. Hidden cards from index + 11 upward
			// move to index - 24; for example, 41 becomes 17 when starting from 30.
			if(dataTracker.ContainsKey(itemDataIndex - 1)){ //check if item is the 2nd newest
				
				itemTestVisible = itemsPool[(int)dataTracker[itemDataIndex - 1]].GetComponent<InfiniteItemBehavior>();
				sectionTestVisible = itemsPool[(int)dataTracker[itemDataIndex - 1]].GetComponent<InfiniteSectionBehavior>();
				
				if(itemTestVisible != null && itemTestVisible.verifyVisibility()){ 
					
						targetIndex = itemDataIndex + extraBuffer/2;
						
						if(dataTracker.ContainsKey(targetIndex)){
							
							for(int i = targetIndex; i < dataList.Count; i++){
								if(dataTracker.ContainsKey(i)){
									itemTestVisible = itemsPool[(int)dataTracker[i]].GetComponent<InfiniteItemBehavior>();
									sectionTestVisible = itemsPool[(int)dataTracker[i]].GetComponent<InfiniteSectionBehavior>();
									if((itemTestVisible != null && !itemTestVisible.verifyVisibility())  || (sectionTestVisible != null && !sectionTestVisible.verifyVisibility())){
										//this item is out of bounds, so we can update it
										//but make sure the data list has the next item
										itemToUpdate = itemsPool[(int)dataTracker[i]];
										
										// Skips moves that would give a negative data index.
										if(i - poolSize > -1 && i < dataList.Count){
										DebugUtils.Log("====> PrepareListItemWithIndex --= " + i);
											PrepareListItemWithIndex(itemToUpdate, i - poolSize, i);
										}
									}
								}
								else{
									scrollCursor = itemDataIndex + 1 ;
									break;
								}
							}
						}
				}
			}
		}
		// Cleared once both scans finish; the scans themselves do not yield.
		isUpdatingList = false;
	}

	/// <summary>
	/// Adds one for each section header at or before the index: the scan from the end finds the
	/// last header below it. Example: headers [0,5,12], data index 7 is above 5 at i=1, so it
	/// becomes 9.
	/// </summary>
	private int GetJumpIndexForItem(int itemDataIndex){
		if(numberOfSections > 0){
			if(itemDataIndex > sectionsIndices[0]){
				for(int i = numberOfSections - 1; i >= 0; i --){
					if(itemDataIndex > sectionsIndices[i]){
						itemDataIndex += i + 1;
						break;
					}
				}
			}
		}
		return itemDataIndex;
	}

	/// <summary>
	/// Reverses GetJumpIndexForItem by comparing the display index to the header positions.
	/// Example: headers [0,5,12], display index 9 becomes 7.
	/// </summary>
	public int GetRealIndexForItem(int itemDataIndex){
		if(numberOfSections > 0){
			if(itemDataIndex > sectionsIndices[0]){
				for(int i = numberOfSections - 1; i >= 0; i --){
					if(itemDataIndex > sectionsIndices[i]){
						itemDataIndex -= i + 1;
						break;
					}
				}
			}
		}
		return itemDataIndex;
	}
	
	public void itemIsPressed(int itemDataIndex, bool isDown){
		itemDataIndex = GetRealIndexForItem(itemDataIndex);
		
		if(InfiniteItemIsPressedEvent != null){
			InfiniteItemIsPressedEvent(itemDataIndex, isDown);
		}
	}
	public void itemClicked(int itemDataIndex){
		itemDataIndex = GetRealIndexForItem(itemDataIndex);
		if(InfiniteItemIsClickedEvent != null){
			InfiniteItemIsClickedEvent(itemDataIndex);
		}
	}
	
	/// <summary>
	/// Activates the pooled card it returns; returns null outside 0..23.
	/// </summary>
	private Transform GetItemFromPool(int i){		
		if(i >= 0 && i < poolSize){
			itemsPool[i].gameObject.SetActive(true);
			return itemsPool[i];
		}
		else{
			return null;
		}
	}
	
	/// <summary>
	/// The pool is the first 24 InfiniteItemBehavior components found under the grid, inactive ones
	/// included. Each is hidden, given its slot number as itemNumber and renamed after the slot.
	/// </summary>
	private void RefreshPool(){
		poolSize = 24;
		foreach(Transform item in itemsPool){
			item.gameObject.SetActive(true);
		}
		if( itemsPool.Count > 0 )
			itemsPool.Clear();
		InfiniteItemBehavior[] transformChildren= table.transform.GetComponentsInChildren<InfiniteItemBehavior>(true);
		for (int i = 0; i < poolSize; ++i)
		{
			if( i < transformChildren.Length )
			{
				Transform child = transformChildren[i].transform;
				if(child != null){
					child.gameObject.SetActive(false);
					transformChildren[i].itemNumber = i;
					transformChildren[i].Activate();
					child.name = "card" + i;
					itemsPool.Add(child);
					// Turning off NGUI's automatic collider resizing keeps the sprite from
					// replacing the cell-sized collider set below.
					UISprite child_sprite = transformChildren[i].transform.gameObject.GetComponent<UISprite>();
					if(child_sprite != null)
					{
						child_sprite.autoResizeBoxCollider = false;
					}
				}
			}
		}
		
		// Every card's collider is set to the cell size so touches cover the whole cell.
		for(int i=0;i<poolSize;i++)
		{
			if (i < transformChildren.Length)
			{
				BoxCollider collider_box = transformChildren[i].transform.gameObject.GetComponent<BoxCollider>();
				if(collider_box !=null)
				{
					collider_box.size = new Vector3(table.cellWidth,table.cellHeight,1);
				}
				else
				{
					DebugUtils.Log(" ----------------->>>> Collider not found ", 8, DebugCategory.ALL);
				}
			}
		}
		
		// Refreshes and re-enables the panel twice in a row, each time only when it is active.
		if(draggablePanel != null)
		{
			draggablePanel.panel.Refresh();
            if (draggablePanel.gameObject.activeInHierarchy)
            {
                draggablePanel.gameObject.SetActive(true);
                draggablePanel.gameObject.SetActive(false);
                draggablePanel.gameObject.SetActive(true);
            }
				
			draggablePanel.panel.Refresh();
			if(draggablePanel.gameObject.activeInHierarchy)
			{
                draggablePanel.gameObject.SetActive(true);
                draggablePanel.gameObject.SetActive(false);
                draggablePanel.gameObject.SetActive(true);		
			}
		}
	}

    /// <summary>
    /// Hides every pooled card's tick and clears the selected flag on its player, but returns early
    /// when the user's unfiltered inventory is null or empty.
    /// </summary>
    public void ResetSelectionTickForWorldTourTeamSelect()
    {
        CCardData l_cardData = null;
        //This is only executed for World Tour Team Select
        List<CInventoryItem> l_inventoryList = Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.None);

        if (l_inventoryList == null || l_inventoryList.Count == 0)
        {
            Debug.LogError("Player has no cards. Something is wrong in InfiniteListPoulator.cs");
            return;//nothing to turn off
        }

        int l_inventoryCount = l_inventoryList.Count;

        for (int i = 0; i < itemsPool.Count; i++)
        {
            l_cardData = itemsPool[i].GetComponent<CCardData>();
            if (l_cardData != null)
            {
                l_cardData.m_TickMark.SetActive(false);
                // Compares the pool slot, not the data index, with the inventory count.
                if (i < l_inventoryCount && l_cardData.getPlayerData() != null)//just making sure we are in bounds
                {
                    //turn off all the player flags
                    l_cardData.getPlayerData().IsThisCardSelected = false;
                }
            }
        }
    }
}
