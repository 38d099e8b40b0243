/*
 * Keeps an estimate of server time in seconds since the Unix epoch: a server or device timestamp
 * captured once, plus the local seconds elapsed since that capture. OnInstanceCreated builds the
 * App42 timer service and requests the time when online, otherwise it seeds the baseline from the
 * device clock; OnApplicationFocus fetches again on regaining focus and clears HasReceivedTimeOnce
 * on losing it. serverTimeAdjusted feeds the countdown and formatting helpers and the inventory
 * queue. AddItemForProcess keeps that queue sorted and caches its earliest end time, and Update
 * hands the head item to CheckProcessCompletion once that time passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.timer;

/// <summary>
/// This class contains the date and time of network. 
/// It also contains the local date and time information which might be 
/// tampered to match the elapsed time due to device date change.
/// Originally created to handle inventory waiting on upgrade sites
/// </summary>
public class CGameTimer : MBSingleton<CGameTimer>, ISingleton, com.shephertz.app42.paas.sdk.csharp.App42CallBack
{
    /// <summary>
    /// Items waiting for completion, sorted with CInventoryItem.CompareInventoryItemTasks so index
    /// 0 is the one checked next; stays null until AddItemForProcess or ResetInventoryCallBackList
    /// creates it.
    /// </summary>
    public List<CInventoryItem> m_inventoryCallBackList;
	/// <summary>
	/// Lets CheckProcessCompletion act only once per cached nextProcessEndTime; it is set again
	/// whenever a new head item's end time is cached.
	/// </summary>
	private bool					checkForOnce = false;
	
	/// <summary>
	/// End timestamp, in epoch seconds, of the head of m_inventoryCallBackList; Update compares it
	/// against serverTimeAdjusted.
	/// </summary>
	private long					nextProcessEndTime;	
	
	/// <summary>
	/// LastServer timestamp : This is the server timestamp recieved at the start of app session.
	/// This timestamp combined with difference between localtime stamp at server call will give us 
	/// near accurate server time all time available.
	/// </summary>
	private long					lastServerTimeStamp;
	
	
	/// <summary>
	/// LastServerTime  :  This timestamp store the local time stamp at the time of server call. 
	/// this will be used to calculate elapsed time from last server call.  
	/// This value is compared with currentLocalTime as and when necessary
	/// </summary>
	private long					localTimeStampAtServerCall;
	
	
	/// <summary>
	/// Update processes no inventory until a baseline exists, so clearing this on focus loss pauses
	/// completion until the next fetch sets it again.
	/// </summary>
	private bool					hasReceivedTimeOnce;
	/// <summary>
	/// Chooses the fetch path in OnApplicationFocus and decides whether OnSuccess and OnException
	/// act at all.
	/// </summary>
	private ServerTimeService		serverTimeService = ServerTimeService.APP42;
	
	private const int				TimerLogType = 12;
	
	private enum					ServerTimeService
	{
		LOCAL_DEVICE,
		APP42
	}
		
	//=================================
	// App42 SERVICE
	//=================================
	private TimerService timerServiceApp42;
	
	//=================================
	// App42 SERVICE
	//=================================
	
	// Used to initialize time from 1970 Jan
	System.DateTime orignDate = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	
	
	#region Handling Time Readings
    /// <summary>
    /// Gets the today's date time from Device.
    /// </summary>
    /// <value>The date.</value>
	public DateTime date {
        // UTC is used so that subtracting the UTC epoch origin gives true epoch seconds whatever
        // the device time zone.
        get { return DateTime.UtcNow; }
    }
    
    /// <summary>
    /// apply server timestamp to origin date; even without network connection, the server date and time is the same as local date and time;
    /// </summary>
    /// <value>The server date.</value> 
    public DateTime serverDate
	{
		// Turns the adjusted epoch seconds back into a UTC DateTime, e.g. 86400 gives one day
		// after the origin.
		get{ 
				DateTime dt = new DateTime();
				dt = orignDate;
				dt = dt.AddSeconds(serverTimeAdjusted);
				return dt;
			}
	}
    
    long currentLocalTime
	{
        get {
           
            // The cast to long drops any fraction of a second.
            return (long)(date - orignDate).TotalSeconds;
        }
    }
    
    long timeDiffFromLocalTimeStamp {
        // Example: baseline captured at local 1000, local now 1060, so 60 seconds have elapsed.
        get {return currentLocalTime - localTimeStampAtServerCall; }
    }
    
    public long serverTimeAdjusted
    {
        get {
			// On PC builds the device clock is returned directly and the stored baseline is
			// ignored.
			if(CDebugSettings.Instance != null && CDebugSettings.Instance.RunningForPCBuild)
			{
				return currentLocalTime;
			}
            
            // Example: server sent 5000 when local time was 1000; at local 1060 this gives 5060.
            // Only the local difference is added, so a device clock that is offset from the server
            // by a constant amount does not shift the result.
            return lastServerTimeStamp + timeDiffFromLocalTimeStamp;                                   
        }
    }
    #endregion
    
    //=================================
    // Timer Events
    //=================================
	public bool HasReceivedTimeOnce
	{
		get{ return this.hasReceivedTimeOnce; }
		set{this.hasReceivedTimeOnce = value;}
	}

	public void OnInstanceCreated()
	{
		// Online start: the service is built before the first fetch because FetchServerTime_App42
		// needs it.
		if( Singleton<NetworkManager>.Instance.IsOnline == true )
		{
			timerServiceApp42 = Singleton<NetworkManager>.Instance.ServiceAPI.BuildTimerService();
			FetchServerTime_App42();
		}
		else
		{
			// Offline start leaves the service null, so every later App42 fetch falls through to
			// the device clock.
			timerServiceApp42 = null;
			FetchServerTime_LocalDevice();
		}
		//------------------
		if(CDebugSettings.Instance != null && CDebugSettings.Instance.RunningForPCBuild){
			// Set after the fetch so PC builds start inventory processing without waiting for a
			// response.
			this.hasReceivedTimeOnce = true;
		}
		//------------------
	}
	
	void OnApplicationFocus(bool focusStatus)
	{
		// Each return to the foreground refreshes the baseline, because the app may have been
		// suspended while time moved on.
		if(focusStatus == true)
		{
			switch(serverTimeService)
			{
			case ServerTimeService.LOCAL_DEVICE:
				FetchServerTime_LocalDevice();
				break;
				
			case ServerTimeService.APP42:
				FetchServerTime_App42();
				break;
				
			default:
				ServerTimeFetchFallBack();
                break;
			}
		}
		else
		{
			// Cleared so that Update stops processing inventory while the app is unfocused.
			this.hasReceivedTimeOnce = false;
		}
		//-------------------------------------------
		if(CDebugSettings.Instance != null && CDebugSettings.Instance.RunningForPCBuild){
			this.hasReceivedTimeOnce = true;
			return;
		}
        //-------------------------------------------        
	}
	
	//====================
	// App42
	//====================	
	void FetchServerTime_App42()
	{
        // The service is null when the app started offline. In that case the App42 fetch is
        // skipped and the device clock is used instead.
        if (this.timerServiceApp42 == null)
        {
			DebugUtils.Warning("App42 Timer service could not be created");
			FetchServerTime_LocalDevice();
            return;
        }
		// The request is asynchronous; the answer comes back through OnSuccess or OnException on
		// this instance.
		this.timerServiceApp42.GetCurrentTime(this);
	}
	
	public void OnSuccess(object response)
    {
		if(serverTimeService != ServerTimeService.APP42){ return; }
		
        // Responses of any other type are ignored and leave the baseline unchanged.
        if (response is com.shephertz.app42.paas.sdk.csharp.timer.Timer)
        {
            com.shephertz.app42.paas.sdk.csharp.timer.Timer timerObj = (com.shephertz.app42.paas.sdk.csharp.timer.Timer)response;
            // Converted to UTC before subtracting the UTC origin so the server time zone does not
            // shift the timestamp.
            lastServerTimeStamp = (long)(timerObj.GetCurrentTime().ToUniversalTime() - orignDate).TotalSeconds;
			// Captured in the same callback so the elapsed difference starts at zero; network
			// latency is therefore not counted.
			localTimeStampAtServerCall = currentLocalTime;
			this.HasReceivedTimeOnce = true;
			DebugUtils.Log ("[App42] SERVER TIME RECIEVED " + lastServerTimeStamp, TimerLogType, DebugCategory.ALL);
        }
    }
	
	public void OnException(Exception ex)
    {
		if(serverTimeService != ServerTimeService.APP42){ return; }
		
		// A failure falls back to the device clock. The server time is requested again the next
		// time the app regains focus.
		ServerTimeFetchFallBack();
    }

	//====================
	// Local Device
	//====================
	void FetchServerTime_LocalDevice()
	{
		// With both values equal, serverTimeAdjusted tracks the device clock exactly until a later
		// fetch replaces the baseline.
		lastServerTimeStamp = currentLocalTime;
		localTimeStampAtServerCall = currentLocalTime;		
		DebugUtils.Log ("[LocalDevice] SERVER TIME RECIEVED " + lastServerTimeStamp, TimerLogType, DebugCategory.ALL);
		hasReceivedTimeOnce = true;
	}
	
	//====================
	// Fall back
	//====================
	void ServerTimeFetchFallBack()
	{
		// Same baseline as the device path, but reached when the App42 request fails.
		lastServerTimeStamp = currentLocalTime;
		localTimeStampAtServerCall = currentLocalTime;		
		DebugUtils.Log("[FALLBACK!!!] SERVER TIME RECIEVED " + lastServerTimeStamp);
		this.hasReceivedTimeOnce = true;
	}
    
    
    /// <summary>
    /// Get the date by seconds.
    /// </summary>
    /// <returns>date:yyyy/mm/dd</returns>
    /// <param name="seconds">Seconds start at 1970.1.1.</param>
    public DateTime GetDateBySeconds(long seconds)
    {
        DateTime dt = new DateTime();
        // The result is UTC and counts from the epoch, e.g. 3600 gives 01:00 on the origin day.
        dt = DateTime.SpecifyKind(orignDate, DateTimeKind.Utc);
        dt = dt.AddSeconds(seconds);
        return dt;
    }
	
	//=========================
	// Update 
	//=========================
	public void Update()
    {
		// The list must exist and be non-empty, and a baseline must have been received, before
		// completion is checked.
		if(m_inventoryCallBackList != null && m_inventoryCallBackList.Count > 0 && hasReceivedTimeOnce == true)
		{
				if(nextProcessEndTime <= serverTimeAdjusted)
				{
						CheckProcessCompletion();
				}
        }
    }
 
    public long ServerTimeFromOriginDate(DateTime a_originDate)
    {
        // Gives lastServerTimeStamp plus the seconds from a_originDate to now, minus the local
        // capture time; it matches serverTimeAdjusted only when a_originDate is the epoch origin.
        return lastServerTimeStamp + ((long)(date- a_originDate).TotalSeconds - this.localTimeStampAtServerCall); 
    }
	
	#region Adapters -======time related
	
	public float GetProgressValue(long a_startTimeStamp, long a_endTimeStamp)
	{
		float progessValue = 0;
		// Fraction of the interval elapsed: start 100, end 200, now 150 gives 0.5. Only negative
		// values are clamped to 0, so the result keeps growing past 1 after the end.
		progessValue = (float)(serverTimeAdjusted- a_startTimeStamp) / (float)(a_endTimeStamp - a_startTimeStamp);
		
		return progessValue > 0 ? progessValue : 0;
	}
	
	public long GetSecondsRemainingLeft(long a_endTimeStamp)
	{
		long timeLeft;
		timeLeft = (a_endTimeStamp - serverTimeAdjusted);
		// A deadline in the past gives 0 rather than a negative count.
		return timeLeft > 0 ? timeLeft : 0;
	}    
   
    public double GetLeftSeconds(long a_endTimeStamp)
    {
        long timeLeft = a_endTimeStamp - serverTimeAdjusted;
        timeLeft = timeLeft > 0 ? timeLeft : 0;
        // The TimeSpan round trip returns the same clamped seconds as a double.
        TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
        return ts.TotalSeconds;
    }
	
	public string GetTimeLeftNormal(long a_endTimeStamp)
	{
		long timeLeft = a_endTimeStamp - serverTimeAdjusted;
        timeLeft = timeLeft > 0 ? timeLeft : 0;
        TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
        // Shows the two largest units from days downward: 90061 seconds is 1 day 1 h 1 min 1 s,
        // shown as "01:01" (days:hours).
        if (ts.Days > 0)
        {
            return String.Format("{0:D2}:{1:D2}", ts.Days, ts.Hours);
        }
		else if (ts.Hours > 0)
		{
			return String.Format("{0:D2}:{1:D2}", ts.Hours, ts.Minutes);
		}
		else if (ts.Minutes > 0)
		{
			return String.Format("{0:D2}:{1:D2}", ts.Minutes,ts.Seconds);
		}
		else {
			return String.Format("00:{0:D2}",ts.Seconds);
		}
	}
	
	
	public string[] GetTimeLeft(DateTime endDT)
	{
		string[] strData = new string[2];
		// DateTime subtraction ignores Kind, so endDT's clock value is read as UTC.
		long a_endTimeStamp = (long)(endDT - orignDate).TotalSeconds;
        long timeLeft = a_endTimeStamp - serverTimeAdjusted;
        timeLeft = timeLeft > 0 ? timeLeft : 0;
        TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
        
        if (ts.Days > 0)
        {
			// The bracketed tags are inline markup for the display text around the number and
			// unit.
			strData[0] = string.Format("[15E0FE]{0:D2}[-] [ffffff]day[-]", ts.Days);
			strData[1] = string.Format("[15E0FE]{0:D2}[-] [ffffff]h[-]", ts.Hours );
        }
		else if (ts.Hours > 0)
		{
			strData[0] = string.Format("[15E0FE]{0:D2}[-] [ffffff]h[-]", ts.Hours );
			strData[1] = string.Format("[15E0FE]{0:D2}[-] [ffffff]min[-]", ts.Minutes);
		}
		else if (ts.Minutes > 0)
		{
			strData[0] = string.Format("[15E0FE]{0:D2}[-] [ffffff]min[-]", ts.Minutes);
			strData[1] = string.Format("[15E0FE]{0:D2}[-] [ffffff]s[-]",ts.Seconds);
		}else{
			// Under one minute only strData[1] is filled, and strData[0] is left null.
			strData[1] = string.Format("[15E0FE]{0:D2}[-] [ffffff]s[-]",ts.Seconds);
		}
		return strData;
	}
	
	
	public TimeSpan GetTimeLeftInTimeSpan(DateTime endDT)
	{
		long a_endTimeStamp = (long)(endDT - orignDate).TotalSeconds;
        long timeLeft = a_endTimeStamp - serverTimeAdjusted;
        timeLeft = timeLeft > 0 ? timeLeft : 0;
        TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
		return ts;
	}
    
    public string GetTimeLeft(long a_endTimeStamp)
    {
        long timeLeft = a_endTimeStamp - serverTimeAdjusted;
        timeLeft = timeLeft > 0 ? timeLeft : 0;
        TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
        if (ts.Days > 0)
        {
            // Example: 3725 seconds is 1 h 2 m 5 s, giving "01 h 02 m".
            return String.Format("{0:D2} day {1:D2} h", ts.Days, ts.Hours);
        }
		else if (ts.Hours > 0)
		{
			return String.Format("{0:D2} h {1:D2} m", ts.Hours, ts.Minutes );
		}
		else if (ts.Minutes > 0)
		{
			return String.Format("{0:D2} min {1:D2} s", ts.Minutes,ts.Seconds);
		}
		else {
			return String.Format("{0:D2} s",ts.Seconds);
		}
	}
	
	public string GetTimeString(long a_TimeStamp)
	{
		// The argument is a plain duration in seconds and is not compared with server time.
		long timeLeft = a_TimeStamp;
        TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
        if (ts.Days > 0)
        {
            return string.Format("{0:D2} day {1:D2} h", ts.Days, ts.Hours);
        }
		else if (ts.Hours > 0)
		{
			return string.Format("{0:D2} h {1:D2} min", ts.Hours, ts.Minutes );
		}
		else if (ts.Minutes > 0)
		{
			return string.Format("{0:D2} min {1:D2} s", ts.Minutes,ts.Seconds);
		}
		return string.Format("{0:D2} s",ts.Seconds);
	}
	#endregion
	#region Managing Inventory Callback
	
	private bool				m_bSaveInventoryOnMainMenu = false;
	
	public void ResetInventoryCallBackList()
	{
		this.m_inventoryCallBackList = null;
		// Replaces the list with a new empty one, but nextProcessEndTime and checkForOnce keep
		// their old values.
		this.m_inventoryCallBackList = new List<CInventoryItem>();
	}
	
	public void AddItemForProcess(CInventoryItem a_InventoryItem)
	{
		if(m_inventoryCallBackList == null)
		{
			m_inventoryCallBackList = new List<CInventoryItem>();
		}
		
		this.m_inventoryCallBackList.Add(a_InventoryItem);
		// The whole list is sorted again after each add, so the new item can become the head and
		// its end time is cached.
		this.m_inventoryCallBackList.Sort(CInventoryItem.CompareInventoryItemTasks);
		nextProcessEndTime = m_inventoryCallBackList[0].m_endTimeStamp;
		this.checkForOnce = true;
	}

	
	public bool SaveInventoryOnMainMenu
	{
		get{return m_bSaveInventoryOnMainMenu;}
		set{this.m_bSaveInventoryOnMainMenu = value;}
	}
	
	
	private void CheckProcessCompletion()
	{
		if(nextProcessEndTime <= serverTimeAdjusted && checkForOnce )
		{
			// Cleared first so the same deadline is not handled twice.
			checkForOnce = false;
            
			// Only the head item is completed on each call; any later item that is already due is
			// handled on a later Update.
			CGameFSM.Instance.UserInventory.ProcessInventoryComplete(m_inventoryCallBackList[0].m_PlaceHolderId, true);
			m_inventoryCallBackList.RemoveAt(0);
			if(m_inventoryCallBackList.Count>0)
			{
				nextProcessEndTime = m_inventoryCallBackList[0].m_endTimeStamp;
				checkForOnce = true;
			}
			
			if(m_inventoryCallBackList.Count > 0)
			{
				// The list is sorted again after the removal, and the head's end time is cached
				// again from the sorted order.
				m_inventoryCallBackList.Sort(CInventoryItem.CompareInventoryItemTasks);	//re-sort the inventory list
				nextProcessEndTime = m_inventoryCallBackList[0].m_endTimeStamp;
			}
		}
	}
	
	public void RefreshListAfterAnimationOver()
	{
        RefreshByState();
	}
	
	public void RemoveItemFromProcess(CInventoryItem cInventoryItem, bool a_doNotRefresh = false)
	{
		// The list must already exist. When it becomes empty, the cached end time stays, but
		// Update skips processing because Count is 0.
		this.m_inventoryCallBackList.Remove(cInventoryItem);
		if(m_inventoryCallBackList.Count > 0)
		{
			this.m_inventoryCallBackList.Sort(CInventoryItem.CompareInventoryItemTasks);	//re-sort the inventory list
			nextProcessEndTime = m_inventoryCallBackList[0].m_endTimeStamp;
			checkForOnce = true;
		}
		if( !a_doNotRefresh )
		{
			RefreshByState();
		}
	}
	
	#endregion
	#region Promotion Time Ranges:
	
	public bool IsTimePassed( string a_TimeInString  )
	{
		
		// Expects day/month/two-digit year, a comma, then 24-hour time with seconds.
		string format = @"dd/MM/yy,HH:mm:ss";
		
		DateTime dt;
		// A null provider uses the current culture, and AssumeLocal makes ToUniversalTime convert
		// from the device time zone.
		if(DateTime.TryParseExact(a_TimeInString, format, null, System.Globalization.DateTimeStyles.AssumeLocal, out dt))
		{
			
			long startTimeStamp = (long)(dt.ToUniversalTime() -	orignDate).TotalSeconds;
			long timeLeft = startTimeStamp - serverTimeAdjusted;
			timeLeft = timeLeft > 0 ? timeLeft : 0;
			if(timeLeft>0 )
			{
				return false;
			}
			else
			{
				return true;			
			}		
		}
		else
		{
			// A string that cannot be parsed is treated as a time already passed.
			return true;
		}
		
		
	}
	
public DateTime GetDateTimeFromString(string a_TimeInString)
	{
		string format = @"dd/MM/yy,HH:mm:ss";
		DateTime dt;
		if(DateTime.TryParseExact(a_TimeInString, format, null, System.Globalization.DateTimeStyles.AssumeLocal, out dt))
		{
			return dt;
		}
		else
		{
			DebugUtils.Log("Can not parse the time ==> " + a_TimeInString);
			// On a parse failure the current local time is returned, so callers cannot tell a
			// failure from a real value.
			return DateTime.Now;
		}
	}
	
	#endregion
	#region Promotion Time
	
	
	public string GetTimeLeftForPromo(DateTime a_endTime)
    {
       long endTimeStamp = (long)(a_endTime.ToUniversalTime() -	orignDate).TotalSeconds;
	
		long timeLeft = endTimeStamp - serverTimeAdjusted;		
		timeLeft = timeLeft > 0 ? timeLeft : 0;
        TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
		// An end time now or in the past returns "0" instead of a formatted duration.
		if(ts.Days == 0 && ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0)
		{
			return "0";
			
		}
        if (ts.Days > 0)
        {
            return String.Format("{0:D2} day {1:D2} h", ts.Days, ts.Hours);
        }
		else if (ts.Hours > 0)
		{
			return String.Format("{0:D2} h {1:D2} min", ts.Hours, ts.Minutes );
		}
		
		// Under one hour this uses minutes and seconds, e.g. 125 seconds gives "02 min 05 s".
		return String.Format("{0:D2} min {1:D2} s", ts.Minutes,ts.Seconds);
	}
	
	public string GetTimeLeftForPromoNew(DateTime a_endTime)
    {
       long endTimeStamp = (long)(a_endTime.ToUniversalTime() -	orignDate).TotalSeconds;
        
		long timeLeft = endTimeStamp - serverTimeAdjusted;		
		timeLeft = timeLeft > 0 ? timeLeft : 0;
		
        TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
		
		// Always four two-digit fields (days:hours:minutes:seconds), even when leading fields are
		// zero.
		return String.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", ts.Days, ts.Hours,ts.Minutes,ts.Seconds);
	}
	
	public string GetTimeLeftForSOTD(DateTime a_endTime,out bool timerEnable)
    {
       long endTimeStamp = (long)(a_endTime.ToUniversalTime() -	orignDate).TotalSeconds;
        
		long timeLeft = endTimeStamp - serverTimeAdjusted;		
		timeLeft = timeLeft > 0 ? timeLeft : 0;
		
        TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
		// timerEnable tells the caller whether the countdown is still running.
		if(ts.Days == 0 && ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0)
		{
			timerEnable = false;
			return "00:00:00";
		}
		else
		{
			timerEnable = true;
		}
		if (ts.Days > 0)
        {
            return String.Format("{0:D2}d:{1:D2}h:{2:D2}m", ts.Days, ts.Hours,ts.Minutes);
        }
		
		return String.Format("{0:D2}h:{1:D2}m:{2:D2}s", ts.Hours, ts.Minutes,ts.Seconds);
	}
	
	public string GetTimeLeftForDailyBonus(DateTime a_endTime)
    {
       long endTimeStamp = (long)(a_endTime.ToUniversalTime() -	orignDate).TotalSeconds;
		
		long timeLeft = endTimeStamp - serverTimeAdjusted;		
		timeLeft = timeLeft > 0 ? timeLeft : 0;
		TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
		if(ts.Days == 0 && ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0)
		{
			return "00:00";
			
		}
		// More than one day shows a plural label with no hours; exactly one day shows "1 DAY".
		if (ts.Days > 1)
		{
			return ts.Days+ " DAYS";
		}
		else if (ts.Days > 0)
		{
			return ts.Days+ " DAY";
		}
		else if (ts.Hours > 0)
		{
			return String.Format("{0:D2}h:{1:D2}m",ts.Hours, ts.Minutes);
		}
		else if (ts.Minutes > 0)
		{
			return String.Format("{0:D2}m:{1:D2}s", ts.Minutes,ts.Seconds);
		}
		return String.Format("{0:D2}m:{1:D2}s",ts.Minutes,ts.Seconds);
	}
	
	public bool TimeBetween(DateTime start, DateTime end) 
	{
		// When start comes before end, the range is inclusive. Otherwise it is read as wrapping:
		// with start at hour 22 and end at hour 2, only times strictly between them count as
		// outside.
		if (start < end)
		{
			return start <= serverDate && serverDate <= end;
		}
		else
		{
			return !(end < serverDate && serverDate < start);
		}
	}
	
	
	public string GetTimeLeftDailySpin(long a_endTimeStamp)
	{
		long timeLeft = a_endTimeStamp - serverTimeAdjusted;
		timeLeft = timeLeft > 0 ? timeLeft : 0;
		TimeSpan ts = TimeSpan.FromSeconds(timeLeft);
		if (ts.Days > 0)
		{
			// With a day or more left, only the hours beyond the whole days are shown: 1 day 3 h
			// gives "3 HOURS".
			return  ts.Hours+ " HOURS";
		}
		else if (ts.Hours > 0)
		{
			return String.Format("{0:D2}h:{1:D2}m",ts.Hours, ts.Minutes);
		}
		else if (ts.Minutes > 0)
		{
			return String.Format("{0:D2}m:{1:D2}s", ts.Minutes,ts.Seconds);
		}
		return String.Format("{0:D2}m:{1:D2}s",ts.Minutes,ts.Seconds);
	}
	

	
#endregion Promotion Time

    private void RefreshByState()
    {
    }
}
