/*
 * Tracks XP, derives a level index from a cumulative XP table, and counts level-ups until they are
 * reset. AddXP raises the protected total, logs the gain and rechecks the level; previews and
 * progress queries read the same table. Awake links the table and creates the shared preview
 * object, so it must run before those calls. On load, Level is rebuilt from the stored XP.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CLevelingModule : CObjectBehaviour, IBinarySerializable
{
	#region MemberVariables
	private int m_iLevelUps;
	
	private int m_iCountOfXP;
	

	private SafeInteger m_iXP;
	private int m_iLevel;
	public	 CXpLevelChange m_Change;
	public 	 CXpDataHolder m_XPData;
	private List<CXp>		m_lstXPData;


	private List<int>		m_lstXPAdded = new List<int>();
//---------------------------------------------------------------------------------------
	#endregion
	
	#region Properties
	public int GameXP
	{
		get
		{
			return	 (int)m_iXP;
		}
		
	}
	
	public int Level
	{
		get
		{
			return m_iLevel;
		}
		set
		{
			m_iLevel =	 value;
			
		}
	}
	
	public int LevelUps
	{
		get
		{
			return m_iLevelUps;
		}
		set
		{
			m_iLevelUps = value;
		}
		
	}
	
	#endregion
	
	#region UnityFunctions
	

	private void Awake()
	{
		CGameModuleHandler.LevelModule =this;
		if(m_XPData == null )
		{
			DebugUtils.Log(" Reference of XP Data is not yet Set for : " + gameObject.name,(int)DebugFlag.ERROR,DebugCategory.ALL );
		}
		else
		{
			m_lstXPData = m_XPData.m_lstXpObjects;
		}
		
		m_Change 	= new CXpLevelChange();
	}
	
	private  void Destroy()
	{
		m_Change =null;
	}
	
	#endregion
	
	#region LevelMehtods
	
	private void OnEnable ()
	{
		SetupValues();
	}
	
	public void SetupValues()
	{
		Level = GetLevelForXP((int) m_iXP);
	}
	
	/// <summary>
	/// Walks adjacent entries for the band where threshold[i] &lt;= XP &lt; threshold[i+1]. With
	/// thresholds 0, 100, 250, 500, XP 120 gives 1, and XP 600 passes every band and ends at 3, the
	/// last index; XP below the first threshold also ends at the last index. A null, empty or
	/// one-entry table gives 0.
	/// </summary>
	public int GetLevelForXP(int a_iXP)
	{
		int l_iLevel = 0;
		if(m_lstXPData != null && m_lstXPData.Count >0 )
		{
			if(m_lstXPData.Count > 1 )
			{
				do 
				{
					if(a_iXP >= m_lstXPData[l_iLevel].m_iTotalXpToReachCurrentLevel &&
					   a_iXP < m_lstXPData[l_iLevel+1].m_iTotalXpToReachCurrentLevel)
					{
						
						return l_iLevel;
					}
					l_iLevel ++;
				} while(l_iLevel < m_lstXPData.Count - 1 );
				
			}
			
			return l_iLevel;
		}
		else 
		{
			return l_iLevel;
			
		}
	}
	
	public void AddXP(int a_iXP)
	{
		m_iXP =(SafeInteger)((int) m_iXP + a_iXP);
		m_lstXPAdded.Add(a_iXP);
		CheckLevelUp();
	}


	public int GetLevelToBeDisplayed()
	{
		int l_iLevel = 0;
		
		if ( m_lstXPData != null && m_lstXPData.Count > 0 )
		{
			l_iLevel = m_lstXPData[Level].m_iLevel;
		}
		
		return l_iLevel;
	}
	
	/// <summary>
	/// Level only rises here; LevelUps grows by the number of levels gained, so going from 1 to 3
	/// adds 2, and it keeps accumulating until ResetLevelUp.
	/// </summary>
	public int CheckLevelUp()
	{
		int iLevelToCheck = GetLevelForXP((int) m_iXP);
		if (  iLevelToCheck > Level)
		{
			LevelUps +=  iLevelToCheck - Level ;
			Level = iLevelToCheck;
			
		}
		
		return LevelUps;
	}
	
	public void ResetLevelUp()
	{
		LevelUps =0;
	}
	
	public float GetProgressPercentage()
	{
		return GetProgressPercentage((int)m_iXP , Level); ;
	}
	
	
	
	
	
	
	/// <summary>
	/// Progress within the current band: thresholds 100 and 250 with XP 175 at level 1 give 75 /
	/// 150 * 100 = 50. The last index reports 100 and an empty table 0.
	/// </summary>
	private float GetProgressPercentage(int a_Xp,int a_Level)
	{
		float l_fPercentage =0;
		
		if( m_lstXPData != null && m_lstXPData.Count >0 )
		{
			if(a_Level >= m_lstXPData.Count - 1 )
			{
				l_fPercentage = 100;
			}
			else 
			{
				l_fPercentage =   ( (float) (a_Xp  - m_lstXPData[a_Level].m_iTotalXpToReachCurrentLevel)  )/
					( m_lstXPData[a_Level+1 ].m_iTotalXpToReachCurrentLevel -  m_lstXPData[a_Level].m_iTotalXpToReachCurrentLevel  ) * 100;
			}
		}
		return l_fPercentage;
	}
	
	/// <summary>
	/// Preview only; XP and Level are not changed. The same m_Change object is refilled on each
	/// call, so a result returned earlier changes too.
	/// </summary>
	public CXpLevelChange GetChangeInValuesIfXPAdded(int a_Xp)
	{
		
		m_Change.m_CurrentLevel  		= Level;
		m_Change.m_NewLevel				= GetLevelForXP((int)m_iXP + a_Xp);
		m_Change.m_PreviousPercentage 	= GetProgressPercentage();
		m_Change.m_NewPercentage		= GetProgressPercentage((int)m_iXP + a_Xp,m_Change.m_NewLevel);
		if(m_Change.m_NewLevel	> m_Change.m_CurrentLevel)
		{
			m_Change.m_bLevelUp = true;
		}
		else 
		{
			m_Change.m_bLevelUp = false;
		}
		
		return m_Change;
	}
	
	public int XpNeededForNextLevelUp()
	{
		int l_iXpNeeded = 0;
		if ( m_lstXPData != null && m_lstXPData.Count > 0 &&
		    Level < m_lstXPData.Count -1 )
		{
			l_iXpNeeded =  m_lstXPData[Level+1].m_iTotalXpToReachCurrentLevel - (int) m_iXP ; 
		}
		
		return l_iXpNeeded;
	}
	
	
	///If Count 0 entire list of Xp will be returned
	public List<int> GetListOfLastAddedXP(int a_Count)
	{
		// Here the live internal list is returned, so a caller's edits change the log. Otherwise,
		// for a log of 10, 20, 30, 40 and a count of 2, it copies 30, 40 in oldest-first order; a
		// negative count gives an empty list.
		if(a_Count == 0 || a_Count >= m_lstXPAdded.Count)
		{
			return m_lstXPAdded;
		}
		
		List<int> l_lstXPVals = new List<int>();
		
		
		for( int i = a_Count; i > 0 ; i--)
		{
			l_lstXPVals.Add(m_lstXPAdded[ m_lstXPAdded.Count - i]);
		}
		
		return l_lstXPVals;
	}
	
	
	
	
	
	#endregion
	
	#region BinarySerializeImplementation

		/// <summary>
		/// Writes XP, LevelUps and the count, then the list only when it is non-empty; Deserialize
		/// must read in the same order.
		/// </summary>
		public void Serialize(CBinarySerializer a_serializer)
		{
			a_serializer.SerializePrimitive((int)m_iXP);
			a_serializer.SerializePrimitive(this.LevelUps);
			m_iCountOfXP = m_lstXPAdded.Count;
			a_serializer.SerializePrimitive(m_iCountOfXP);
			if(m_iCountOfXP > 0 )
			{
				a_serializer.SerializePrimitiveList(m_lstXPAdded);
			}
		}

		public void Deserialize(CBinarySerializer a_deserializer)
		{
			m_iXP = (SafeInteger) a_deserializer.DeserializePrimitive<int>();
			this.LevelUps = a_deserializer.DeserializePrimitive<int>();
			m_iCountOfXP = a_deserializer.DeserializePrimitive<int>();
			// With a stored count of 0 the current log is kept, not cleared; Level is not stored
			// and is recomputed from XP.
			if(m_iCountOfXP > 0 )
			{
				m_lstXPAdded = a_deserializer.DeserializePrimitiveList<int>();
			}
			SetupValues();
		}

	#endregion
	
	#region ICIGGameManager functions
	
	protected override void OnStart()
	{
		base.OnStart ();
	}
	
	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		
	}
	
	protected override void OnStop()
	{
		base.OnStop();
	}
	
	
	#endregion ICIGGameManager functions
	
}
