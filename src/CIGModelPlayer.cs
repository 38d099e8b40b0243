/*
 * Holds one player's serializable data: identity, the appearance model, batting, bowling and
 * fielding attribute objects, a bowler type, and two parallel sets of levels and tiers, one plain
 * and one prefixed WC. Each level from Level1 to Level15 falls into a band of three that gives a
 * tier from Bronze to Legend, and the level setters keep the matching tier field in step. The tier
 * getters and the SetXDataByTier methods test CGameFSM's current game mode: WorldTour, Nets and
 * Multiplayer use the plain set, and every other mode uses the WC set. Levels can also be
 * reassigned from a difficulty-and-tier table, or by looking them up in CGameFSM's
 * m_lstOfAIDifficulty list.
 */
using UnityEngine;
using System;

[Serializable]
public class CIGModelPlayer  
{
	/// <summary>
	/// Tier bands in ascending order. None (5) is never produced by the level-to-tier switches in
	/// this class; a level outside Level1 to Level15 simply leaves the tier field as it was.
	/// </summary>
	public enum EPlayerTier
	{
		Bronze     = 0,
		Silver     = 1,
		Gold       = 2,
		Platinum   = 3,
		Legend     = 4,
		None 	   = 5
	};
	

	/// <summary>
	/// Only batsman and bowler get their own branches in the tier and level methods below.
	/// allrounder, WicketKeeper and Fielder fall through those switches and leave the player's
	/// levels unchanged.
	/// </summary>
	public enum EPlayerType
	{
		batsman         = 0,         
		bowler          = 1,
		allrounder      = 2,
		WicketKeeper    = 3,
		Fielder	   		= 4,
	};


	/// <summary>
	/// The unhanded base styles use values 1 to 4 and the handed variants use 25 to 32. The
	/// PlayerBowlerType getter folds all three members of a style onto one handed variant, so
	/// stored data may hold any of them.
	/// </summary>
	public enum EBowlerType
	{
		None 		 = 0,
		LegSpin 	 = 1,
		LegSpin_RH 	 = 25,
		LegSpin_LH 	 = 26,
		OffSpin 	 = 2,
		OffSpin_RH 	 = 27,
		OffSpin_LH 	 = 28,
		Fast 		 = 3,
		Fast_RH 	 = 29,
		Fast_LH 	 = 30,
		Medium 		 = 4,
		Medium_RH 	 = 31,
		Medium_LH 	 = 32,
	};
	

	/// <summary>
	/// Enum values run from 0 to 14, one below the number in each name. CurrentBattingLevel and
	/// CurrentBowlingLevel expose this 0-based value, so Level1 reads as 0 and Level15 as 14.
	/// </summary>
	public enum EPlayerLevel
	{
		Level1         = 0,
		Level2         = 1,
		Level3         = 2,
		Level4         = 3,
		Level5         = 4,
		Level6         = 5,
		Level7         = 6,
		Level8         = 7,
		Level9         = 8,
		Level10        = 9,
		Level11        = 10,
		Level12        = 11,                        
		Level13        = 12,                        
		Level14        = 13,                        
		Level15        = 14,                             
	};
	
	public int 							m_iID;
	public string 						m_strPlayerName     = string.Empty;
	public string 						m_strPlayerDisplayName     = string.Empty;
	/// <summary>
	/// Integer level values stored next to the enum levels. Their only writes in this class come
	/// from the copy constructor and SetTierData; no setter or tier method reads or updates them.
	/// </summary>
	public int 		 					m_iPlayerBattingLevel;
	public int 		 					m_iPlayerBowlingLevel;
	public int 		 					m_iPlayerWCBattingLevel;
	public int 		 					m_iPlayerWCBowlingLevel;
	/// <summary>
	/// Appearance and handedness data. The PlayerBowlerType getter reads its BowlingHand, so this
	/// must not be null when the bowler type is read.
	/// </summary>
	public CPlayerModel 				m_PlayerModelDetail;
	public CPlayerBatting 				m_PlayerBatting;
	public CPlayerBowling 				m_PlayerBowling;
	public CPlayerFielding 				m_PlayerFielding;
	/// <summary>
	/// Raw stored style, which may be unhanded. Read it through PlayerBowlerType to get the
	/// hand-resolved value.
	/// </summary>
	public EBowlerType 					m_PlayerBowlerType;
	
	/// <summary>
	/// Per-instance flags with plain accessors (Foldout, ParameterFoldout). The copy constructor
	/// does not take them from the source; it sets both to false.
	/// </summary>
	bool 								m_bFoldout;
	bool 								m_bparameterFoldout;
	
	/// <summary>
	/// The plain-set tiers. The BattingTier and BowlingTier getters overwrite these from the level
	/// fields on every read.
	/// </summary>
	public EPlayerTier 					m_eBattingTier;
	public EPlayerTier 					m_eBowlingTier;
	public EPlayerLevel 				m_eBattingLevelType;
	public EPlayerLevel 				m_eBowlingLevelType;
	
	/// <summary>
	/// The WC-set tiers. Only the WCBattingLevelType and WCBowlingLevelType setters derive them;
	/// the copy constructor and SetTierData copy them across as raw values.
	/// </summary>
	public EPlayerTier 					m_eWCBattingTier;
	public EPlayerTier 					m_eWCBowlingTier;
	public EPlayerLevel 				m_eWCBattingLevelType;
	public EPlayerLevel 				m_eWCBowlingLevelType;
	
	public EPlayerType 					m_PlayerType;
	
    /// <summary>
    /// Creates empty attribute objects so that the property-based setters and SetBodyEnums/SetXData
    /// calls have a target. All levels and tiers start at their enum zero, which is Level1, Bronze
    /// and batsman.
    /// </summary>
    public CIGModelPlayer()
	{
		m_PlayerModelDetail  = new CPlayerModel();
		PlayerBatting 		 = new CPlayerBatting();
		PlayerBowling 		 = new CPlayerBowling();
		PlayerFielding 		 = new CPlayerFielding();
	}

	
	/// <summary>
	/// Builds a standalone player from another one. Levels and tiers are copied field by field
	/// without going through the setters, so the tier fields keep whatever values the source held
	/// rather than being re-derived.
	/// </summary>
	public CIGModelPlayer(CIGModelPlayer aPlayer)
	{
		m_iID         			= aPlayer.m_iID;
		m_strPlayerName 		= aPlayer.m_strPlayerName;
		m_PlayerBowlerType 		= aPlayer.m_PlayerBowlerType;
		m_iPlayerBattingLevel 	= aPlayer.m_iPlayerBattingLevel;
		m_iPlayerBowlingLevel 	= aPlayer.m_iPlayerBowlingLevel;
		m_iPlayerWCBattingLevel = aPlayer.m_iPlayerWCBattingLevel;
		m_iPlayerWCBowlingLevel = aPlayer.m_iPlayerWCBowlingLevel;
		// Both flags start closed on the copy regardless of the source.
		m_bFoldout 				= false;
		m_bparameterFoldout 	= false;
		
		m_eBattingTier 			= 		aPlayer.			m_eBattingTier;
		m_eBowlingTier 			= 		aPlayer.			m_eBowlingTier;
		m_eBattingLevelType 	= 		aPlayer.			m_eBattingLevelType;
		m_eBowlingLevelType 	= 		aPlayer.			m_eBowlingLevelType;

		m_eWCBattingTier 		= 		aPlayer.			m_eWCBattingTier;
		m_eWCBowlingTier 		= 		aPlayer.			m_eWCBowlingTier;
		m_eWCBattingLevelType 	= 		aPlayer.			m_eWCBattingLevelType;
		m_eWCBowlingLevelType 	= 		aPlayer.			m_eWCBowlingLevelType;
		m_iPlayerWCBattingLevel =  		aPlayer.			m_iPlayerWCBattingLevel;
		m_iPlayerWCBowlingLevel =  		aPlayer.			m_iPlayerWCBowlingLevel;
		m_PlayerType 			= 		aPlayer.			m_PlayerType;
		
		 // Each sub-object is rebuilt through its own copy constructor, so the copy gets new
		 // instances instead of sharing the source's references. aPlayer and each of its four
		 // sub-objects must be non-null.
		 m_PlayerModelDetail 	= 		new CPlayerModel	(aPlayer.m_PlayerModelDetail);	 		
		 m_PlayerBatting 		= 		new CPlayerBatting 	(aPlayer.m_PlayerBatting);
		 m_PlayerBowling 		= 		new CPlayerBowling 	(aPlayer.m_PlayerBowling);
		 m_PlayerFielding 		= 		new CPlayerFielding (aPlayer.m_PlayerFielding);
	}
	
	/// <summary>
	/// Reading resolves the stored style to a handed variant using the model's bowling hand.
	/// Writing stores the value as given, so a later read may return a different member than the
	/// one that was set.
	/// </summary>
	public EBowlerType PlayerBowlerType
	{
		get
		{
			// Each style has three equivalent cases (base, _RH, _LH), so data saved with any of
			// them resolves the same way. For example, a stored LegSpin (1) with a Right bowling
			// hand returns LegSpin_RH (25), and with any other hand it returns LegSpin_LH (26).
			switch(m_PlayerBowlerType)
			{
				case EBowlerType.Fast_RH:
				case EBowlerType.Fast_LH:
				case EBowlerType.Fast:
				// Only EPlayerHandness.Right selects the _RH variant; every other handedness value
				// yields _LH.
				return ((m_PlayerModelDetail.BowlingHand == CPlayerModel.EPlayerHandness.Right) ? EBowlerType.Fast_RH : EBowlerType.Fast_LH);
				
				case EBowlerType.LegSpin_RH:
				case EBowlerType.LegSpin_LH:
				case EBowlerType.LegSpin:
				return ((m_PlayerModelDetail.BowlingHand == CPlayerModel.EPlayerHandness.Right) ? EBowlerType.LegSpin_RH : EBowlerType.LegSpin_LH);
				
				case EBowlerType.OffSpin_RH:
				case EBowlerType.OffSpin_LH:
				case EBowlerType.OffSpin:
				return ((m_PlayerModelDetail.BowlingHand == CPlayerModel.EPlayerHandness.Right) ? EBowlerType.OffSpin_RH : EBowlerType.OffSpin_LH);
				
				case EBowlerType.Medium_RH:
				case EBowlerType.Medium_LH:
				case EBowlerType.Medium:
				return ((m_PlayerModelDetail.BowlingHand == CPlayerModel.EPlayerHandness.Right) ? EBowlerType.Medium_RH : EBowlerType.Medium_LH);
				
				// Reached for EBowlerType.None and for any unlisted integer. It logs an error and
				// returns Medium_RH, so callers always get a handed value.
				default:
					DebugUtils.Log("Bowler type not found!! coding is missing, kindly cross check data :: "+m_PlayerBowlerType,LogLevel.ERROR,DebugCategory.ALL);
					return EBowlerType.Medium_RH;
			}
		}
		// No normalisation on write. A caller that passes Fast and then reads the property gets
		// Fast_RH or Fast_LH depending on the model's hand.
		set
		{
			m_PlayerBowlerType = value;
		}
	}
	
	public CPlayerModel PlayerModelDetail
	{
		get
		{
			return m_PlayerModelDetail;
		}
		set
		{
			m_PlayerModelDetail = value;
		}
	}
	
	public CPlayerBatting PlayerBatting 
	{
		get
		{
			return m_PlayerBatting;
		}
		set
		{
			m_PlayerBatting = value;
		}
	}
	
	public CPlayerBowling PlayerBowling
	{
		get
		{
			return m_PlayerBowling;
		}
		set
		{
			m_PlayerBowling = value;
		}
	}
	
	
	public CPlayerFielding PlayerFielding
	{
		get
		{
			return m_PlayerFielding;
		}
		set
		{
			m_PlayerFielding = value;
		}
	}


	/// <summary>
	/// The getter recomputes m_eBattingTier from BattingLevelType before it decides what to return.
	/// A tier stored through the setter therefore survives a read only when the level lies outside
	/// Level1 to Level15.
	/// </summary>
	public EPlayerTier BattingTier
	{
		get
		{
			// Bands of three: Level1 to Level3 give Bronze, Level4 to Level6 Silver, Level7 to
			// Level9 Gold, Level10 to Level12 Platinum, and Level13 to Level15 Legend. For
			// example, Level8 (value 7) gives Gold.
			switch (BattingLevelType)
			{
				case EPlayerLevel.Level1:
				case EPlayerLevel.Level2:
				case EPlayerLevel.Level3:			
				{
					m_eBattingTier = EPlayerTier.Bronze;
					
					break;
				}		
				case EPlayerLevel.Level4:
				case EPlayerLevel.Level5:
				case EPlayerLevel.Level6:			
				{
					m_eBattingTier = EPlayerTier.Silver;
					
					break;
				}					
				case EPlayerLevel.Level7:
				case EPlayerLevel.Level8:
				case EPlayerLevel.Level9:			
				{
					m_eBattingTier = EPlayerTier.Gold;
					
					break;
				}					
				case EPlayerLevel.Level10:
				case EPlayerLevel.Level11:
				case EPlayerLevel.Level12:			
				{
					m_eBattingTier = EPlayerTier.Platinum;
					
					break;
				}			
				case EPlayerLevel.Level13:
				case EPlayerLevel.Level14:
				case EPlayerLevel.Level15:			
				{
					m_eBattingTier = EPlayerTier.Legend;
					
					break;
				}				
			}
			
			// In WorldTour, Nets and Multiplayer the plain tier just derived is returned. In any
			// other mode the WC tier is returned unchanged, although m_eBattingTier was still
			// rewritten above. CGameFSM.Instance must exist for this getter to work.
			if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour 
				|| CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets
			|| CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
			{
				return m_eBattingTier;
			}
			else
			{
				return  m_eWCBattingTier;	
			}
		}
		// Writes the plain field only. In the three modes listed above, the next get replaces it
		// with the tier derived from BattingLevelType.
		set
		{
			m_eBattingTier = value;
		}
	}
	
	
	/// <summary>
	/// Bowling counterpart of BattingTier, with the same bands, the same rewrite on read and the
	/// same game-mode choice between m_eBowlingTier and m_eWCBowlingTier.
	/// </summary>
	public EPlayerTier BowlingTier
	{
		get
		{
			switch (BowlingLevelType)
			{
				case EPlayerLevel.Level1:
				case EPlayerLevel.Level2:
				case EPlayerLevel.Level3:			
				{
					m_eBowlingTier = EPlayerTier.Bronze;
					
					break;
				}		
				case EPlayerLevel.Level4:
				case EPlayerLevel.Level5:
				case EPlayerLevel.Level6:			
				{
					m_eBowlingTier = EPlayerTier.Silver;
					
					break;
				}					
				case EPlayerLevel.Level7:
				case EPlayerLevel.Level8:
				case EPlayerLevel.Level9:			
				{
					m_eBowlingTier = EPlayerTier.Gold;
					
					break;
				}					
				case EPlayerLevel.Level10:
				case EPlayerLevel.Level11:
				case EPlayerLevel.Level12:			
				{
					m_eBowlingTier = EPlayerTier.Platinum;
					
					break;
				}			
				case EPlayerLevel.Level13:
				case EPlayerLevel.Level14:
				case EPlayerLevel.Level15:			
				{
					m_eBowlingTier = EPlayerTier.Legend;
					
					break;
				}				
			}	
			
			// The same three modes select the plain bowling tier here as in BattingTier and the
			// SetXDataByTier methods. A mode added to one of these checks has to be added to all
			// of them to stay consistent.
			if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour 
				|| CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets
				|| CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
			{
				return m_eBowlingTier;
			}
			else
			{
				return  m_eWCBowlingTier;
			}
		}
		// Like the BattingTier setter, a stored value is replaced on the next read whenever the
		// bowling level lies in a known band.
		set
		{
			m_eBowlingTier = value;
		}
	}
	
	/// <summary>
	/// for world cup batting level type
	/// </summary>
	/// <value>The WC batting level type.</value>                                                                           
	public EPlayerLevel WCBattingLevelType                                          
	{                                                                                   
		// Returns the stored WC level; unlike the tier getters, it performs no mode check.
		get                                                                             
		{                                                                          
			return m_eWCBattingLevelType;                   
		}                                                                               
		set                                                                                  
		{                                                                          

			// The field is stored before the switch so that the switch sees the new value. The WC
			// tier is then derived with the same three-level bands; an out-of-range value leaves
			// m_eWCBattingTier untouched.
			m_eWCBattingLevelType = value;
			switch (m_eWCBattingLevelType)
			{
			case EPlayerLevel.Level1:
			case EPlayerLevel.Level2:
			case EPlayerLevel.Level3:			
			{
				m_eWCBattingTier = EPlayerTier.Bronze;
				
				break;
			}		
			case EPlayerLevel.Level4:
			case EPlayerLevel.Level5:
			case EPlayerLevel.Level6:			
			{
				m_eWCBattingTier = EPlayerTier.Silver;
				
				break;
			}					
			case EPlayerLevel.Level7:
			case EPlayerLevel.Level8:
			case EPlayerLevel.Level9:			
			{
				m_eWCBattingTier = EPlayerTier.Gold;
				
				break;
			}					
			case EPlayerLevel.Level10:
			case EPlayerLevel.Level11:
			case EPlayerLevel.Level12:			
			{
				m_eWCBattingTier = EPlayerTier.Platinum;
				
				break;
			}			
			case EPlayerLevel.Level13:
			case EPlayerLevel.Level14:
			case EPlayerLevel.Level15:			
			{
				m_eWCBattingTier = EPlayerTier.Legend;
				
				break;
			}				
			}

		}
	} 

	/// <summary>
	/// world cup bowling level type
	/// </summary>
	/// <value>The WC bowling level type.</value>
	public EPlayerLevel WCBowlingLevelType
	{
		// Plain read of the WC bowling level; SetFieldingDataByTier and SetBowlingDataByTier pass
		// this value outside the three plain modes.
		get
		{
			return m_eWCBowlingLevelType;
		}
		set
		{
			// Stores the level and then derives m_eWCBowlingTier. For example, Level11 (value 10)
			// gives Platinum.
			m_eWCBowlingLevelType = value;

			switch (m_eWCBowlingLevelType)
			{
			case EPlayerLevel.Level1:
			case EPlayerLevel.Level2:
			case EPlayerLevel.Level3:			
			{
				m_eWCBowlingTier = EPlayerTier.Bronze;
				
				break;
			}		
			case EPlayerLevel.Level4:
			case EPlayerLevel.Level5:
			case EPlayerLevel.Level6:			
			{
				m_eWCBowlingTier = EPlayerTier.Silver;
				
				break;
			}					
			case EPlayerLevel.Level7:
			case EPlayerLevel.Level8:
			case EPlayerLevel.Level9:			
			{
				m_eWCBowlingTier = EPlayerTier.Gold;
				
				break;
			}					
			case EPlayerLevel.Level10:
			case EPlayerLevel.Level11:
			case EPlayerLevel.Level12:			
			{
				m_eWCBowlingTier = EPlayerTier.Platinum;
				
				break;
			}			
			case EPlayerLevel.Level13:
			case EPlayerLevel.Level14:
			case EPlayerLevel.Level15:			
			{
				m_eWCBowlingTier = EPlayerTier.Legend;
				
				break;
			}				
			}

		}
	} 

	/// <summary>
	/// The setter is the normal way to change the plain batting level, because it keeps
	/// m_eBattingTier in step. SetPlayerLevel and SetTierData write m_eBattingLevelType directly
	/// and skip this step.
	/// </summary>
	public EPlayerLevel BattingLevelType
	{
		get
		{
			return m_eBattingLevelType;
		}
		set
		{
			// The store happens first so that the band switch reads the new level.
			m_eBattingLevelType = value;

			switch (m_eBattingLevelType)
			{
			case EPlayerLevel.Level1:
			case EPlayerLevel.Level2:
			case EPlayerLevel.Level3:			
				{
				m_eBattingTier = EPlayerTier.Bronze;
				
				break;
			}		
			case EPlayerLevel.Level4:
			case EPlayerLevel.Level5:
			case EPlayerLevel.Level6:			
				{
				m_eBattingTier = EPlayerTier.Silver;
				
				break;
			}					
			case EPlayerLevel.Level7:
			case EPlayerLevel.Level8:
			case EPlayerLevel.Level9:			
				{
				m_eBattingTier = EPlayerTier.Gold;
				
				break;
			}					
			case EPlayerLevel.Level10:
			case EPlayerLevel.Level11:
			case EPlayerLevel.Level12:			
				{
				m_eBattingTier = EPlayerTier.Platinum;
				
				break;
			}			
			case EPlayerLevel.Level13:
			case EPlayerLevel.Level14:
			case EPlayerLevel.Level15:			
				{
				m_eBattingTier = EPlayerTier.Legend;
				
				break;
			}				
			}
		}
	}   
	
	/// <summary>
	/// Bowling counterpart of BattingLevelType; setBowlingLevelBaseOnTier and SetPlayerBowlingLevel
	/// route through this setter.
	/// </summary>
	public EPlayerLevel BowlingLevelType
	{
		get
		{
			return m_eBowlingLevelType;
		}
		set
		{
			m_eBowlingLevelType = value;
			// This switch reads back through the getter, which returns the field just assigned, so
			// it sees the new level.
			switch (BowlingLevelType)
			{
			case EPlayerLevel.Level1:
			case EPlayerLevel.Level2:
			case EPlayerLevel.Level3:			
			{
				m_eBowlingTier = EPlayerTier.Bronze;
				
				break;
			}		
			case EPlayerLevel.Level4:
			case EPlayerLevel.Level5:
			case EPlayerLevel.Level6:			
			{
				m_eBowlingTier = EPlayerTier.Silver;
				
				break;
			}					
			case EPlayerLevel.Level7:
			case EPlayerLevel.Level8:
			case EPlayerLevel.Level9:			
			{
				m_eBowlingTier = EPlayerTier.Gold;
				
				break;
			}					
			case EPlayerLevel.Level10:
			case EPlayerLevel.Level11:
			case EPlayerLevel.Level12:			
			{
				m_eBowlingTier = EPlayerTier.Platinum;
				
				break;
			}			
			case EPlayerLevel.Level13:
			case EPlayerLevel.Level14:
			case EPlayerLevel.Level15:			
			{
				m_eBowlingTier = EPlayerTier.Legend;
				
				break;
			}				
			}		
		}
	}
	
	
	
	/// <summary>
	/// Plain accessors over per-instance flags that are not part of the player data copied by the
	/// copy constructor or SetTierData.
	/// </summary>
	public bool Foldout
	{
		get
		{
			return m_bFoldout;
		}
		set
		{
			m_bFoldout = value;
		}
	}
	
	public bool ParameterFoldout
	{
		get
		{
			return m_bparameterFoldout;
		}
		set
		{
			m_bparameterFoldout = value;
		}
	}

	/// <summary>
	/// Copies appearance and handedness values field by field into the existing PlayerModelDetail
	/// instead of replacing the reference, so other holders of that model object see the changes.
	/// Both models must be non-null.
	/// </summary>
	public void SetBodyEnums(CPlayerModel a_PlayerModelDetail)
	{	
		PlayerModelDetail.m_PlayerHeadType 				=	a_PlayerModelDetail.			m_PlayerHeadType;
		PlayerModelDetail.m_PlayerHairStyle 			=	a_PlayerModelDetail.			m_PlayerHairStyle;
		PlayerModelDetail.m_PlayerBeardStyle 			=	a_PlayerModelDetail.			m_PlayerBeardStyle;
		PlayerModelDetail.m_PlayerBat 					=	a_PlayerModelDetail.			m_PlayerBat;
		PlayerModelDetail.m_PlayerBody 					=	a_PlayerModelDetail.			m_PlayerBody;
		PlayerModelDetail.m_PlayerGloves 				=	a_PlayerModelDetail.			m_PlayerGloves;
		PlayerModelDetail.m_PlayerHelmet 				=	a_PlayerModelDetail.			m_PlayerHelmet;
		PlayerModelDetail.m_PlayerLogo 					=	a_PlayerModelDetail.			m_PlayerLogo;
		PlayerModelDetail.m_PlayerPad 					=	a_PlayerModelDetail.			m_PlayerPad;
		PlayerModelDetail.m_PlayerProgression 			=	a_PlayerModelDetail.			m_PlayerProgression;
		PlayerModelDetail.m_PlayerShoe 					=	a_PlayerModelDetail.			m_PlayerShoe;
		PlayerModelDetail.m_PlayerGoggles 				=	a_PlayerModelDetail.			m_PlayerGoggles;
		PlayerModelDetail.m_PlayerCap 					=	a_PlayerModelDetail.			m_PlayerCap;
		PlayerModelDetail.m_SkillType 					=	a_PlayerModelDetail.			m_SkillType;
		PlayerModelDetail.m_CharacterType 				=	a_PlayerModelDetail.			m_CharacterType;
		PlayerModelDetail.m_eCharacterHeight 			= 	a_PlayerModelDetail.			m_eCharacterHeight;
		PlayerModelDetail.m_eBattingHand 				= 	a_PlayerModelDetail.			m_eBattingHand;
		PlayerModelDetail.m_eBowlingHand 				= 	a_PlayerModelDetail.			m_eBowlingHand;
	}

	/// <summary>
	/// Copies the bowler type, the player type, every level and tier and the integer WC levels from
	/// CIG. The batting and bowling integer levels and all attribute objects are not copied.
	/// </summary>
	internal void SetTierData(CIGModelPlayer CIG)
	{
        // This goes through both properties. CIG's getter resolves the style by CIG's own bowling
        // hand, so the stored value here is always a handed variant or the Medium_RH fallback.
        PlayerBowlerType = 	CIG.			        	PlayerBowlerType;
        // Raw field copies that bypass the level setters. Tiers are taken as stored on CIG and are
        // not re-derived from the copied levels.
        m_eBattingTier = 	CIG.			m_eBattingTier;
        m_eBowlingTier = 	CIG.			m_eBowlingTier;
        m_eBattingLevelType = 	CIG.			m_eBattingLevelType;
        m_eBowlingLevelType = 	CIG.			m_eBowlingLevelType;
        m_eWCBattingTier = 	CIG.			m_eWCBattingTier;
        m_eWCBowlingTier = 	CIG.			m_eWCBowlingTier;
        m_eWCBattingLevelType = 	CIG.			m_eWCBattingLevelType;
        m_eWCBowlingLevelType = 	CIG.			m_eWCBowlingLevelType;
        m_iPlayerWCBattingLevel = 	CIG.			m_iPlayerWCBattingLevel;
        m_iPlayerWCBowlingLevel =  		CIG.			m_iPlayerWCBowlingLevel;
        m_PlayerType = 			CIG.			m_PlayerType;
    }

	/// <summary>
	/// Delegates to the batting object, which must already exist; the constructors guarantee this
	/// unless PlayerBatting was later set to null.
	/// </summary>
	internal void SetBatsmanData(CPlayerBatting batting)
	{
		PlayerBatting.SetBattingAttribute(batting);
	}
	
	public void SetFieldingData(CPlayerFielding playerFielding)
	{
        PlayerFielding.SetPlayerFieldingAttributes(playerFielding);
    }
	
	public void SetBowlingData(CPlayerBowling playerBowling)
	{
        PlayerBowling.SetBowlingAttribute(playerBowling);
    }

	/// <summary>
	/// Pushes the level for the current mode into the batting attributes. In the three plain modes
	/// that is BattingLevelType; otherwise it is WCBattingLevelType.
	/// </summary>
	internal void SetBatsmanDataBytier() 
    {
		if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour
		   || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets
		   || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
		{
	        PlayerBatting.SetBattingAttributeByTier(BattingLevelType);
	    }
        else
        {
            PlayerBatting.SetBattingAttributeByTier(WCBattingLevelType);
        }
    }
	
	/// <summary>
	/// Fielding is driven by the bowling level, not the batting level, in both the plain and the WC
	/// branch.
	/// </summary>
	public void SetFieldingDataByTier()
	{
		if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour
		   || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets
		   || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
		{
	        PlayerFielding.SetFieldingAttributeByTier(BowlingLevelType);
	    }
        else 
        {
            PlayerFielding.SetFieldingAttributeByTier(WCBowlingLevelType);
        }
    }
	
	/// <summary>
	/// Same mode choice as the batting and fielding methods, applied to the bowling attributes.
	/// </summary>
	public void SetBowlingDataByTier()
	{
		if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour
		   || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets
		   || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
		{
			PlayerBowling.SetBowlingAttributeByTier(BowlingLevelType);
		}
		else 
		{
			PlayerBowling.SetBowlingAttributeByTier(WCBowlingLevelType);
		}
    }

	/// <summary>
	/// Sets the player bowling tier.
	/// </summary>
	/// <param name="a_MatchType">A_ match type.</param>
	/// <param name="a_tier">A_tier.</param>
	public void SetPlayerBowlingTier(CIGTeam.ETeamDifficulty a_MatchType,CIGModelPlayer.EPlayerTier a_tier)
	{
		// The switch is on player type. A batsman is handed to SetPlayerBattingTier, a bowler's
		// bowling tier is remapped here, and the other types leave all state unchanged. The two
		// tier methods call each other only across these two types, so a call ends after at most
		// one hand-off.
		switch (m_PlayerType)
		{
			case EPlayerType.batsman:
			SetPlayerBattingTier(a_MatchType,a_tier);
			break;
			
			case EPlayerType.bowler:
			{
				// a_MatchType picks a row and a_tier picks the new bowling tier. For example, Pro
				// with Silver gives Gold, and WorldClass with Bronze gives Gold. SemiPro keeps the
				// tier as given, and a value outside the listed difficulties leaves m_eBowlingTier
				// as it was.
				switch (a_MatchType)
				{
					case CIGTeam.ETeamDifficulty.Beginner:
					
					switch (a_tier)
					{
						case CIGModelPlayer.EPlayerTier.Bronze:
						case CIGModelPlayer.EPlayerTier.Silver:
						case CIGModelPlayer.EPlayerTier.Gold:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Bronze;  //Lose
							break;
						}
						case CIGModelPlayer.EPlayerTier.Platinum:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Platinum;//Lose
							break;
						}
						case CIGModelPlayer.EPlayerTier.Legend:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Gold;    //Win
							break;
						}
					}
					break;
					
					case CIGTeam.ETeamDifficulty.Amateur:
					switch (a_tier)
					{
						case CIGModelPlayer.EPlayerTier.Bronze:
						case CIGModelPlayer.EPlayerTier.Silver:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Bronze;//Win
							break;
						}
						case CIGModelPlayer.EPlayerTier.Gold:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Silver;//Win
							break;
						}
						case CIGModelPlayer.EPlayerTier.Platinum:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Gold; //Lose
							break;
						}
						case CIGModelPlayer.EPlayerTier.Legend:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Platinum;//Lose
							break;
						}
					}
					break;
					
					case CIGTeam.ETeamDifficulty.SemiPro:
					switch (a_tier)
					{
						case CIGModelPlayer.EPlayerTier.Bronze:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Bronze;//win
							break;
						}
						case CIGModelPlayer.EPlayerTier.Silver:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Silver;//win
							break;
						}
						case CIGModelPlayer.EPlayerTier.Gold:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Gold;//win
							break;
						}
						case CIGModelPlayer.EPlayerTier.Platinum:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Platinum;//win
							break;
						}
						case CIGModelPlayer.EPlayerTier.Legend:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Legend;//win
							break;
						}
					}
					break;
					
					case CIGTeam.ETeamDifficulty.Pro:
					switch (a_tier)
					{
						case CIGModelPlayer.EPlayerTier.Bronze:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Silver;//lose
							break;
						}
						case CIGModelPlayer.EPlayerTier.Silver:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Gold;//lose
							break;
						}
						case CIGModelPlayer.EPlayerTier.Gold:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Platinum;//lose
							break;
						}
						case CIGModelPlayer.EPlayerTier.Platinum:
						case CIGModelPlayer.EPlayerTier.Legend:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Legend;  //win
							break;
						}
					}
					break;
					
					case CIGTeam.ETeamDifficulty.WorldClass:
					switch (a_tier)
					{
						case CIGModelPlayer.EPlayerTier.Bronze:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Gold;    //lose
							break;
						}
						case CIGModelPlayer.EPlayerTier.Silver:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Platinum;//lose
							break;
						}
						case CIGModelPlayer.EPlayerTier.Gold:
						case CIGModelPlayer.EPlayerTier.Platinum:
						case CIGModelPlayer.EPlayerTier.Legend:
						{
							m_eBowlingTier =  CIGModelPlayer.EPlayerTier.Legend;  //win
							break;
						}
					}
					break;
				}
				
				// The level is then snapped to the first level of the resulting tier. Because this
				// goes through BowlingLevelType, the tier is re-derived from that level and ends
				// up unchanged. Gold, for example, becomes Level7, which maps back to Gold.
				setBowlingLevelBaseOnTier(m_eBowlingTier);
				
				break;
			}
		}
	}

	
	/// <summary>
	/// Sets the bowling level based on tier.
	/// </summary>
	/// <param name="a_tier">A_tier.</param>
	void setBowlingLevelBaseOnTier(CIGModelPlayer.EPlayerTier a_tier)
	{
		// Maps each tier to the lowest level of its band (Level1, Level4, Level7, Level10,
		// Level13). EPlayerTier.None matches no case and leaves the level as it was.
		switch (a_tier)
		{
			case CIGModelPlayer.EPlayerTier.Bronze:
			{
				BowlingLevelType 	= CIGModelPlayer.EPlayerLevel.Level1;
				break;
			}
			
			case CIGModelPlayer.EPlayerTier.Silver:
			{
				BowlingLevelType 	= CIGModelPlayer.EPlayerLevel.Level4;
				break;
			}
			
			case CIGModelPlayer.EPlayerTier.Gold:
			{
				BowlingLevelType 	= CIGModelPlayer.EPlayerLevel.Level7;
				break;
			}
			
			case CIGModelPlayer.EPlayerTier.Platinum:
			{
				BowlingLevelType 	= CIGModelPlayer.EPlayerLevel.Level10;
				break;
			}
			
			case CIGModelPlayer.EPlayerTier.Legend:
			{
				BowlingLevelType 	= CIGModelPlayer.EPlayerLevel.Level13;
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets the batting level based on tier.
	/// </summary>
	/// <param name="a_tier">A_tier.</param>
	void setBattingLevelBaseOnTier(CIGModelPlayer.EPlayerTier a_tier)
	{
		// Batting mirror of setBowlingLevelBaseOnTier, going through BattingLevelType so that
		// m_eBattingTier is refreshed.
		switch (a_tier)
		{
			case CIGModelPlayer.EPlayerTier.Bronze:
			{
				BattingLevelType 	= CIGModelPlayer.EPlayerLevel.Level1;
				break;
			}
			
			case CIGModelPlayer.EPlayerTier.Silver:
			{
				BattingLevelType 	= CIGModelPlayer.EPlayerLevel.Level4;
				break;
			}
			
			case CIGModelPlayer.EPlayerTier.Gold:
			{
				BattingLevelType 	= CIGModelPlayer.EPlayerLevel.Level7;
				break;
			}
			
			case CIGModelPlayer.EPlayerTier.Platinum:
			{
				BattingLevelType 	= CIGModelPlayer.EPlayerLevel.Level10;
				break;
			}
			
			case CIGModelPlayer.EPlayerTier.Legend:
			{
				BattingLevelType 	= CIGModelPlayer.EPlayerLevel.Level13;
				break;
			}
		}
	}
	
	void setBattingLevel()
	{
	}
	
	/// <summary>
	/// Sets the batting or bowling level depending on the player type.
	/// </summary>
	/// <param name="a_level">A_ level.</param>
	void setLevelByDifficulty (EPlayerLevel a_level)
	{
		// Any type other than batsman, including allrounder, WicketKeeper and Fielder, changes the
		// bowling level.
		if (m_PlayerType == EPlayerType.batsman)
		{
			BattingLevelType = a_level;
		}
		else
		{
			BowlingLevelType = a_level;
		}
	}
	
	/// <summary>
	/// Sets the level data.
	/// </summary>
	/// <param name="a_Level">A_ level.</param>
	/// <param name="a_level01">A_level0.</param>
	/// <param name="a_level02">A_level0.</param>
	/// <param name="a_level03">A_level0.</param>
	/// <param name="a_level04">A_level0.</param>
	/// <param name="a_level05">A_level0.</param>
	/// <param name="a_level06">A_level0.</param>
	/// <param name="a_level07">A_level0.</param>
	/// <param name="a_level08">A_level0.</param>
	/// <param name="a_level09">A_level0.</param>
	/// <param name="a_level10">A_level1.</param>
	/// <param name="a_level11">A_level1.</param>
	/// <param name="a_level12">A_level1.</param>
	/// <param name="a_level13">A_level1.</param>
	/// <param name="a_level14">A_level1.</param>
	/// <param name="a_level15">A_level1.</param>
	void SetLevelData (EPlayerLevel a_Level
	                   , EPlayerLevel a_level01
	                   , EPlayerLevel a_level02
	                   , EPlayerLevel a_level03
	                   , EPlayerLevel a_level04
	                   , EPlayerLevel a_level05
	                   , EPlayerLevel a_level06
	                   , EPlayerLevel a_level07
	                   , EPlayerLevel a_level08
	                   , EPlayerLevel a_level09
	                   , EPlayerLevel a_level10
	                   , EPlayerLevel a_level11
	                   , EPlayerLevel a_level12
	                   , EPlayerLevel a_level13
	                   , EPlayerLevel a_level14
	                   , EPlayerLevel a_level15
	                   )
	{
		// Uses a_Level to select one of the fifteen level arguments and applies it. For example,
		// a_Level = Level3 applies a_level03. Out-of-range values apply nothing.
		switch (a_Level)
		{
			case EPlayerLevel.Level1: 
			{
				setLevelByDifficulty(a_level01);
				break;
			}
			case EPlayerLevel.Level2: 
			{
				setLevelByDifficulty(a_level02);
				break;
			}
			case EPlayerLevel.Level3: 
			{
				setLevelByDifficulty(a_level03);
				break;
			}
			case EPlayerLevel.Level4: 
			{
				setLevelByDifficulty(a_level04);
				break;
			}
			case EPlayerLevel.Level5: 
			{
				setLevelByDifficulty(a_level05);
				break;
			}
			case EPlayerLevel.Level6: 
			{
				setLevelByDifficulty(a_level06);
				break;
			}
			case EPlayerLevel.Level7: 
			{
				setLevelByDifficulty(a_level07);
				break;
			}
			case EPlayerLevel.Level8: 
			{
				setLevelByDifficulty(a_level08);
				break;
			}
			case EPlayerLevel.Level9: 
			{
				setLevelByDifficulty(a_level09);
				break;
			}
			case EPlayerLevel.Level10: 
			{
				setLevelByDifficulty(a_level10);
				break;
			}
			case EPlayerLevel.Level11: 
			{
				setLevelByDifficulty(a_level11);
				break;
			}
			case EPlayerLevel.Level12: 
			{
				setLevelByDifficulty(a_level12);
				break;
			}
			case EPlayerLevel.Level13: 
			{
				setLevelByDifficulty(a_level13);
				break;
			}
			case EPlayerLevel.Level14: 
			{
				setLevelByDifficulty(a_level14);
				break;
			}
			case EPlayerLevel.Level15: 
			{
				setLevelByDifficulty(a_level15);
				break;
			}
		
		}
	}

	/// <summary>
	/// Sets the player level.
	/// </summary>
	/// <param name="a_MatchType">A_ match type.</param>
	public void SetPlayerLevel(CIGTeam.ETeamLevelDifficulty a_MatchType,EPlayerType a_PlayerType,EPlayerLevel a_battinglevel,EPlayerLevel a_bowlinglevel)
	{
		// Both fields are written directly, bypassing the setters, so m_eBattingTier and
		// m_eBowlingTier are not refreshed here. The tier getters still derive the plain tiers
		// from these levels on read.
		m_eBattingLevelType = GetPlayerLevel(a_MatchType,a_battinglevel);
		m_eBowlingLevelType = GetPlayerLevel(a_MatchType,a_bowlinglevel);

	}
	/// <summary>
	/// Returns m_AIPlayerlevel from the first entry whose team level and player level both match.
	/// With no match, or an empty list, it returns Level1.
	/// </summary>
	private EPlayerLevel GetPlayerLevel(CIGTeam.ETeamLevelDifficulty a_MatchType,EPlayerLevel a_level)
	{
		// Iteration order decides the result when more than one entry matches; only the first
		// match counts. CGameFSM.Instance.TeamData and its list must be non-null.
		foreach (CCardLevel item in CGameFSM.Instance.TeamData.m_lstOfAIDifficulty)
		{
			if (a_MatchType == item.m_eTeamLevel)
			{
				if (a_level == item.m_playerlevel)
				{
					return item.m_AIPlayerlevel;
				}
			}
		}
		return EPlayerLevel.Level1;
	}

	/// <summary>
	/// For Batting.
	/// </summary>
	/// <param name="a_MatchType">A_ match type.</param>
	/// <param name="a_level">A_level.</param>
	public void SetPlayerBattingLevel(CIGTeam.ETeamLevelDifficulty a_MatchType,EPlayerLevel a_level)
	{
		DebugUtils.Log( "Match Type : " + a_MatchType, LogLevel.INFO, DebugCategory.ALL );
		DebugUtils.Log( m_strPlayerName + " User Team Player Level : " + a_level + " Player Type " + m_PlayerType, 
		               LogLevel.INFO, DebugCategory.ALL );
		
		// Only a batsman is changed here; a bowler and every other type leave the batting level
		// untouched.
		switch (m_PlayerType)
		{
			case EPlayerType.bowler:
			break;
			
			case EPlayerType.batsman:
			// Same lookup rule as GetPlayerLevel, but a missing match leaves the current level in
			// place instead of falling back to Level1. The result goes through BattingLevelType,
			// so the batting tier follows.
			foreach (CCardLevel item in CGameFSM.Instance.TeamData.m_lstOfAIDifficulty)
			{
				if (a_MatchType == item.m_eTeamLevel)
				{
					if (a_level == item.m_playerlevel)
					{
						BattingLevelType 	= item.m_AIPlayerlevel;
						DebugUtils.Log( " Opp Team Player Batting Level : " + BattingLevelType, 
						               LogLevel.INFO,DebugCategory.ALL );
						// This break leaves the foreach after the first match; the outer break
						// then leaves the switch.
						break;
					}
				}
			}
			break;
		}
	}
	/// <summary>
	/// For Bowling
	/// </summary>
	/// <param name="a_MatchType">A_ match type.</param>
	/// <param name="a_level">A_level.</param>
	public void SetPlayerBowlingLevel(CIGTeam.ETeamLevelDifficulty a_MatchType,EPlayerLevel a_level)
	{
		DebugUtils.Log( "Match Type : " + a_MatchType, LogLevel.INFO, DebugCategory.ALL );
		DebugUtils.Log( m_strPlayerName + " User Team Player Level : " + a_level + " Player Type " + m_PlayerType, 
			               LogLevel.INFO, DebugCategory.ALL );
	
		// Only a bowler is changed here; allrounders and the other types keep their bowling level.
		switch (m_PlayerType)
		{
			case EPlayerType.batsman:
				break;
		
			case EPlayerType.bowler:
				foreach (CCardLevel item in CGameFSM.Instance.TeamData.m_lstOfAIDifficulty)
				{
					if (a_MatchType == item.m_eTeamLevel)
					{
						if (a_level == item.m_playerlevel)
						{
					        BowlingLevelType 	= item.m_AIPlayerlevel;

							DebugUtils.Log( " Opp Team Player Bowling Level : " + BowlingLevelType, 
							               LogLevel.INFO, DebugCategory.ALL );	
        					// Exits the search at the first matching entry, so later duplicates in
        					// m_lstOfAIDifficulty are ignored.
        					break;		
						}
					}
				}

        		break;
		}
	}
	
	/// <summary>
	/// Sets the player batting tier.
	/// </summary>
	/// <param name="a_MatchType">A_ match type.</param>
	/// <param name="a_tier">A_tier.</param>
	public void SetPlayerBattingTier(CIGTeam.ETeamDifficulty a_MatchType,EPlayerTier a_tier)
	{
		DebugUtils.Log( "Match Type : " + a_MatchType, LogLevel.INFO, DebugCategory.ALL );
		DebugUtils.Log( m_strPlayerName +" User Team Player Tier : " + a_tier, LogLevel.INFO, DebugCategory.ALL );
		DebugUtils.Log( m_strPlayerName +"Old batting tier : " + m_eBattingTier, LogLevel.INFO, DebugCategory.ALL );
		
		// A bowler is redirected to SetPlayerBowlingTier, which handles the bowler case itself.
		// The closing log then reports m_eBattingTier as unchanged for a bowler.
		switch (m_PlayerType)
		{
			case EPlayerType.bowler:
			{
				SetPlayerBowlingTier(a_MatchType,a_tier);
				break;
			}
			case EPlayerType.batsman:
			{
				// This table has the same rows as the bowling version. For example, Amateur with
				// Gold gives Silver, Beginner with Legend gives Gold, and WorldClass with Silver
				// gives Platinum.
				switch (a_MatchType)
				{
					case CIGTeam.ETeamDifficulty.Beginner:
						switch(a_tier)
						{
							case CIGModelPlayer.EPlayerTier.Bronze:
							case CIGModelPlayer.EPlayerTier.Silver:
							case CIGModelPlayer.EPlayerTier.Gold:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Bronze;//Lose
								break;
							}
							case CIGModelPlayer.EPlayerTier.Platinum:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Platinum;//Lose
								break;
							}
							case CIGModelPlayer.EPlayerTier.Legend:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Gold;//Win
								break;
							}
						}
						break;

					case CIGTeam.ETeamDifficulty.Amateur:
						switch(a_tier)
						{
							case CIGModelPlayer.EPlayerTier.Bronze:
							case CIGModelPlayer.EPlayerTier.Silver:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Bronze;//Win
								break;
							}
							case CIGModelPlayer.EPlayerTier.Gold:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Silver;//Win
								break;
							}
							case CIGModelPlayer.EPlayerTier.Platinum:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Gold;//Lose
								break;
							}
							case CIGModelPlayer.EPlayerTier.Legend:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Platinum;//Lose
								break;
							}
						}
						break;

					case CIGTeam.ETeamDifficulty.SemiPro:
						switch(a_tier)
						{
							case CIGModelPlayer.EPlayerTier.Bronze:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Bronze;//win
								break;
							}
							case CIGModelPlayer.EPlayerTier.Silver:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Silver;//win
								break;
							}
							case CIGModelPlayer.EPlayerTier.Gold:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Gold;//win
								break;
							}
							case CIGModelPlayer.EPlayerTier.Platinum:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Platinum;//win
								break;
							}
							case CIGModelPlayer.EPlayerTier.Legend:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Legend;//win
								break;
							}
						}
						break;

						case CIGTeam.ETeamDifficulty.Pro:
						switch(a_tier)
						{
							case CIGModelPlayer.EPlayerTier.Bronze:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Silver;//lose
								break;
							}
							case CIGModelPlayer.EPlayerTier.Silver:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Gold;//lose
								break;
							}
							case CIGModelPlayer.EPlayerTier.Gold:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Platinum;//lose
								break;
							}
							case CIGModelPlayer.EPlayerTier.Platinum:
							case CIGModelPlayer.EPlayerTier.Legend:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Legend;//win
								break;
							}
						}
						break;

						case CIGTeam.ETeamDifficulty.WorldClass:
						switch(a_tier)
						{
							case CIGModelPlayer.EPlayerTier.Bronze:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Gold;//lose
								break;
							}
							case CIGModelPlayer.EPlayerTier.Silver:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Platinum;//lose
								break;
							}
							case CIGModelPlayer.EPlayerTier.Gold:
							case CIGModelPlayer.EPlayerTier.Platinum:
							case CIGModelPlayer.EPlayerTier.Legend:
							{
								m_eBattingTier =  CIGModelPlayer.EPlayerTier.Legend;//win
								break;
							}
						}
						break;
				}
				
				// Snaps the batting level to the first level of the new tier through
				// BattingLevelType. For example, Platinum becomes Level10, which leaves the tier
				// consistent with the level.
				setBattingLevelBaseOnTier(m_eBattingTier);
				
				break;
			}
		}

		// For a batsman this shows the remapped tier; for other types it shows the tier as it was
		// before the call.
		DebugUtils.Log( m_strPlayerName +"New Batting Tier : " + m_eBattingTier, LogLevel.INFO, DebugCategory.ALL );
	}
	
	/// <summary>
	/// Exposes the 0-based enum value of the plain batting level, for example 7 for Level8. Any
	/// value that is not above zero, including Level1, reads as 0, so the result never goes below
	/// 0.
	/// </summary>
	public int CurrentBattingLevel 
	{
		get
		{
			if ((int)(m_eBattingLevelType) > 0)
				return (int)(m_eBattingLevelType);
			else
				return 0;
	    }
	}
	
	/// <summary>
	/// Bowling counterpart of CurrentBattingLevel; it reads the plain level only, never the WC one,
	/// whatever the game mode.
	/// </summary>
	public int CurrentBowlingLevel 
	{
		get
		{
			if ((int)(m_eBowlingLevelType) > 0)
				return (int)(m_eBowlingLevelType);
			else
				return 0;
		}
	}
	
	private void setBattingParameter(EPlayerLevel m_eBattingLevelType)
	{
	}
}
