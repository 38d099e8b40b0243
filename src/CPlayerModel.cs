using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents a player in the game.
/// </summary>
[System.Serializable]


public class CPlayerModel
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 of this enum has no name; the field below sets
    /// an explicit start value for that reason.
    /// </summary>
    public enum EPlayerHeads
    {
       
        head_african_01 = 1,
        head_african_02,
		head_african_03,
		
        head_asian_01,
		head_asian_02,
		head_asian_03,
		
		head_european_01,
		head_european_02,
		head_european_03,
		
		
    }
    /// <summary>
    /// Explicit start value, because a zero-initialised EPlayerHeads would not match any named
    /// head.
    /// </summary>
    public EPlayerHeads     m_PlayerHeadType        = EPlayerHeads.head_asian_01;
    
    /// <summary>
    /// None is -1 and the styles start at 1, so 0 is not a named value. The european styles are 1
    /// to 11 and the african styles are 12 to 20.
    /// </summary>
    public enum EPlayerHairStyle
    {
        None    = -1,
        
		hair_european_01 = 1,
		hair_european_02,
		hair_european_03,
		hair_european_04,
		hair_european_05,
		hair_european_06,
		hair_european_07,
		hair_european_08,
		hair_european_09,
		hair_european_10,
		hair_european_11,
		
		hair_african_01,
		hair_african_02,
		hair_african_03,
		hair_african_04,
		hair_african_05,
		hair_african_06,
		hair_african_07,
		hair_african_08,
		hair_african_09,
		
		/// <summary>
		/// Pinned to 21 so the asian styles keep 21 to 32 even if african entries are added or
		/// removed above.
		/// </summary>
		hair_asian_01= 21,
		hair_asian_02,
		hair_asian_03,
		hair_asian_04,
		hair_asian_05,
		hair_asian_06,
		hair_asian_07,
		hair_asian_08,
		hair_asian_09,
		hair_asian_10,
		hair_asian_11,
		hair_asian_12,
		
        
    }
    public EPlayerHairStyle     m_PlayerHairStyle       = EPlayerHairStyle.hair_african_01;
    
    /// <summary>
    /// None is -1 and the beards run from 1 to 18 with no gaps, so 0 is not a named value.
    /// </summary>
    public enum EPlayerBeardStyle
    {
        None    = -1,
        
        beard_european_01 = 1,
		beard_european_02,
		beard_european_03,
		beard_european_04,
		beard_european_05,
		beard_european_06,
		beard_european_07,
		beard_african_01,
		beard_african_02,
		beard_african_03,
		beard_african_04,
		beard_asian_01,
		beard_asian_02,
		beard_asian_03,
		beard_asian_04,
		beard_asian_05,
		beard_asian_06,
		beard_asian_07
		
        
    }
    public EPlayerBeardStyle    m_PlayerBeardStyle      = EPlayerBeardStyle.beard_african_01;

	
    
    public enum EPlayerBat   
    {
			bat_01, bat_02
      
    }
    public EPlayerBat           m_PlayerBat;

    
    public enum EPlayerBody  
    {
         body_01
      
    }
    public EPlayerBody          m_PlayerBody;

    public enum EPlayerHelment
    {
        helmet_01, helmet_02     
    }
    public EPlayerHelment       m_PlayerHelmet;

	public enum EPlayerGloves
	{
			gloves_01, gloves_02 
	}
	public EPlayerGloves        m_PlayerGloves;

	
    
    public enum EPlayerLogo 
    {
        logo_01, logo_02, logo_03, logo_04, logo_05, logo_06, logo_07, logo_08, logo_09, logo_10,
        logo_11, logo_12, logo_13, logo_14, logo_15, logo_16, logo_17, logo_18, logo_19, logo_20, 
		logo_21, logo_22, logo_23, logo_24, logo_25, logo_26, logo_27, logo_28, logo_29, logo_30,
		logo_31, logo_32, logo_33, logo_34, logo_35, logo_36, logo_37, logo_38, logo_39, logo_40,
		logo_41, logo_42, logo_43, logo_44, logo_45, logo_46, logo_47, logo_48, logo_49, logo_50,
		logo_51, logo_52, logo_53, logo_54, logo_55, logo_56, logo_57, logo_58, logo_59, logo_60,
		logo_61, logo_62, logo_63, logo_64, logo_65, logo_66, logo_67, logo_68, logo_69, logo_70,
		logo_71, logo_72, logo_73, logo_74, logo_75, logo_76, logo_77, logo_78, logo_79, logo_80,
		logo_81, logo_82, logo_83, logo_84, logo_85, logo_86, logo_87, logo_88, logo_89, logo_90,
		logo_91, logo_92, logo_93, logo_94, logo_95, logo_96, logo_97, logo_98, logo_99, logo_100,
		logo_101, logo_102, logo_103, logo_104, logo_105, logo_106, logo_107, logo_108, logo_109, logo_110,
		logo_111, logo_112, logo_113, logo_114, logo_115, logo_116, logo_117, logo_118, logo_119, logo_120,
		logo_121, logo_122, logo_123, logo_124, logo_125, logo_126, logo_127, logo_128, logo_129, logo_130,
		logo_131, logo_132, logo_133, logo_134, logo_135, logo_136, logo_137, logo_138, logo_139, logo_140,
		logo_141, logo_142, logo_143, logo_144, logo_145, logo_146, logo_147, logo_148, logo_149, logo_150,
		logo_151, logo_152, logo_153, logo_154, logo_155, logo_156, logo_157, logo_158, logo_159, logo_160,
		logo_161, logo_162, logo_163, logo_164, logo_165, logo_166, logo_167, logo_168, logo_169, logo_170,
		logo_171, logo_172, logo_173, logo_174, logo_175, logo_176, logo_177, logo_178, logo_179, logo_180,
		logo_181, logo_182, logo_183, logo_184, logo_185, logo_186, logo_187, logo_188, logo_189, logo_190,
		logo_191, logo_192, logo_193, logo_194, logo_195, logo_196, logo_197, logo_198, logo_199, logo_200,
		logo_201, logo_202, logo_203, logo_204, logo_205, logo_206, logo_207, logo_208, logo_209, logo_210

			
			
    }
    public EPlayerLogo          m_PlayerLogo;

    public enum EPlayerPad   
    {
         pad_01, pad_02
      
    }
    public EPlayerPad           m_PlayerPad;

    public enum EPlayerProgression
    {
        progression_01
    }
    public EPlayerProgression   m_PlayerProgression;

    
    
    public enum EPlayerShoe  
    {

        shoes_01, shoes_02, shoes_03
    }
    public EPlayerShoe          m_PlayerShoe;

	public enum EPlayerGoggles
    {
        goggles_01, goggles_02
    }
    public EPlayerGoggles          m_PlayerGoggles;
	
	/// <summary>
	/// None is -1, so cap_01 is 0 and is also the default of an unset field.
	/// </summary>
	public enum EPlayerCap
    {
        None    = -1,
		
		cap_01, cap_02
    }
    public EPlayerCap          m_PlayerCap;

	public enum ESkillType
	{
		None = 0 , Batsman,Bowler,Fielder
		
	}
	
	
	public ESkillType m_SkillType;
	public ECharacterType m_CharacterType;
	
	
	public enum ECharacterType
	{
	  None = 0 , Asian , African , European	
	}
	
	
	
	    public enum EPlayerHeight
    {
        Short, Medium, Tall 
    }
    public EPlayerHeight m_eCharacterHeight = EPlayerHeight.Medium;
    
	


	
	public EPlayerHandness	m_eBattingHand;
	public EPlayerHandness	m_eBowlingHand;
	
	public enum EPlayerHandness
	{
		Right,Left
		
	}
	
	public EPlayerHandness BattingHand
	{
		get
		{
			return m_eBattingHand;
			
		}
		set
		{
			m_eBattingHand = value;
		}
		
		
	}
	public EPlayerHandness BowlingHand
	{
		get
		{
			return m_eBowlingHand;
			
		}
		set
		{
			m_eBowlingHand = value;
		}
		
		
	}
	
	
    public CPlayerModel() { }

    /// <summary>
    /// Copies only the appearance choices, skill, character type, height, hands, bowling animation
    /// and keeper flag. The CSkinMeshModel references and m_FielderHairModel are not copied and
    /// stay null in the new model.
    /// </summary>
    public CPlayerModel(CPlayerModel aModel)
    {
        m_PlayerHeadType      = aModel.m_PlayerHeadType;
        m_PlayerHairStyle     = aModel.m_PlayerHairStyle;
        m_PlayerBeardStyle    = aModel.m_PlayerBeardStyle;
        
        m_PlayerBat           = aModel.m_PlayerBat;
        m_PlayerBody          = aModel.m_PlayerBody;
        m_PlayerHelmet        = aModel.m_PlayerHelmet;
        m_PlayerGloves        = aModel.m_PlayerGloves;
        m_PlayerLogo          = aModel.m_PlayerLogo;
        m_PlayerPad           = aModel.m_PlayerPad;
        m_PlayerProgression   = aModel.m_PlayerProgression;
        m_PlayerShoe          = aModel.m_PlayerShoe;
		m_PlayerGoggles       = aModel.m_PlayerGoggles;
		m_PlayerCap      	  = aModel.m_PlayerCap;

		m_SkillType = aModel.m_SkillType;
		m_CharacterType  = aModel.m_CharacterType;
		m_eCharacterHeight = aModel.m_eCharacterHeight;
		
        m_eBattingHand        = aModel.m_eBattingHand;
        m_eBowlingHand        = aModel.m_eBowlingHand;
		m_BowlingAnimation    = aModel.m_BowlingAnimation; 
		m_bWicketKeeper		  = aModel.m_bWicketKeeper;
    }

   
    
    /// <summary>
    /// Mesh references for the chosen appearance. They are separate from the enum choices above and
    /// are not carried over by the copy constructor.
    /// </summary>
    public CSkinMeshModel   m_HeadModel;
    public CSkinMeshModel   m_HairModel;
    public CSkinMeshModel   m_BeardModel;
	
	
	public CSkinMeshModel   m_BatModel;
    public CSkinMeshModel   m_BodyModel;
	public CSkinMeshModel   m_GlovesModel;
	public CSkinMeshModel   m_PadModel;
	public CSkinMeshModel   m_ShoeModel;
	public CSkinMeshModel   m_LogoModel;
	public CSkinMeshModel   m_ProgressionModel;
	public CSkinMeshModel   m_HelmetModel;
	public CSkinMeshModel   m_GogglesModel;
	
	public CSkinMeshModel   m_CapModel;
   
  

	/// <summary>
	/// Not part of appearance, but it is copied by the copy constructor together with
	/// m_BowlingAnimation.
	/// </summary>
	public bool						m_bWicketKeeper = false;
    public CSkinMeshModel   m_FielderHairModel;

    public CAnimationEnums.BowlerAnimation  m_BowlingAnimation = CAnimationEnums.BowlerAnimation.NONE;
	
	public void MakeBatsmanPlayerModel()
	{
	}
	
	
}


/// <summary>
/// Represents a player's batting attributes.
/// </summary>
[System.Serializable]
public class CPlayerBatting
{
    /// <summary>
    /// Represents the player's batting power.
    /// </summary>
    public float m_fPower = 0f;


    /// <summary>
    /// Represents the player's batting elevation.
    /// </summary>
    public float m_fElevation = 0f;

    /// <summary>
    /// Represents the player's timing.
    /// </summary>
    public float m_fTiming = 0f;

    /// <summary>
    /// Represents the player's batting accuracy.
    /// </summary>
    public float m_fInline = 0f;
    
    /// <summary>
    /// Per-tier growth amounts used by SetBattingAttributeByTier. They are copied with the base
    /// stats by the copy constructor and by SetBattingAttribute.
    /// </summary>
    float m_PowerFactor = 0.0f;
    float m_AccuracyFactor = 0.0f;
    float m_AbilityFactor = 0.0f;
    float m_ElevationFactor = 0.0f;
		
    /// <summary>
    /// Default constructor for the CPlayerBatting class.
    /// </summary>
	public CPlayerBatting() { }
	
    /// <summary>
    /// Copy constructor for the CPlayerBatting class.
    /// </summary>
    /// <param name="a_PlayerBattingDetail">The batting attributes to copy.</param>
    public CPlayerBatting(CPlayerBatting a_PlayerBattingDetail)
    {
        m_fPower = a_PlayerBattingDetail.m_fPower;
        m_fElevation = a_PlayerBattingDetail.m_fElevation;
        m_fTiming = a_PlayerBattingDetail.m_fTiming;
        m_fInline = a_PlayerBattingDetail.m_fInline;
		
        m_PowerFactor = a_PlayerBattingDetail.m_PowerFactor;
        m_AccuracyFactor = a_PlayerBattingDetail.m_AccuracyFactor;
        m_AbilityFactor = a_PlayerBattingDetail.m_AbilityFactor;
        m_ElevationFactor = a_PlayerBattingDetail.m_ElevationFactor;
		
		
    }
	
	
    /// <summary>
    /// The player's batting power.
    /// </summary>
	public float Power
	{
		get
		{
			// The coach buff is added on every read and is never stored, so turning the setting
			// off restores the base value. Assigning a read value back (Power = Power) would store
			// the buff permanently.
			if(CGameSettings.m_bIsBattingCoachBuffOn)
				return m_fPower + CCoachBuff._BuffStatsBatting;
			else
				return m_fPower;
		}
		set
		{
			m_fPower = value;
		}
	}
	
    /// <summary>
    /// The player's batting elevation.
    /// </summary>
	public float Elevation
	{
		get
		{
			if(CGameSettings.m_bIsBattingCoachBuffOn)
				return m_fElevation + CCoachBuff._BuffStatsBatting;
			else
				return m_fElevation;
		}		
		set
		{
			m_fElevation = value;
		}		
	}
	
    /// <summary>
    /// The player's ability.
    /// </summary>
	public float Ability
	{
		get
		{
			if(CGameSettings.m_bIsBattingCoachBuffOn)
				return m_fTiming + CCoachBuff._BuffStatsBatting;
			else
				return m_fTiming;
		}			
		set
		{
			m_fTiming = value;
		}			
	}
	
    /// <summary>
    /// The player's accuracy.
    /// </summary>
	public float Accuracy	
	{
		get
		{
			if(CGameSettings.m_bIsBattingCoachBuffOn)
				return m_fInline + CCoachBuff._BuffStatsBatting;
			else
				return m_fInline;
		}			
		set
		{
			m_fInline = value;
		}		
	}


    /// <summary>
    /// The factor by which the player's power increases for each tier. For eg, "Value of 3 player will be power + PowerFactor * 3.
    /// </summary>
	public float PowerFactor
	{
		get
		{
			return m_PowerFactor;
		}
		set
		{
			m_PowerFactor = value;
		}
	}

    /// <summary>
    /// The factor by which the player's accuracy increases for each tier. For eg, "Value of 3 player will be accuracy + AccuracyFactor * 3. 
    /// </summary>
	public float AccuracyFactor
	{
		get
		{
			return m_AccuracyFactor;
		}
		set
		{
			m_AccuracyFactor = value;
		}		
	}

    /// <summary>
    /// The factor by which the player's ability increases for each tier. For eg, "Value of 3 player will be ability + AbilityFactor * 3. 
    /// </summary>
	public float AbilityFactor
	{
		get
		{
			return m_AbilityFactor;
		}
		set
		{
			m_AbilityFactor = value;
		}			
	}
		
	
	
	
	public float ElevationFactor
	{
		get
		{
			return m_ElevationFactor;
		}
		set
		{
			m_ElevationFactor = value;
		}			
	}
	
	/// <summary>
	/// Adds Tier times each factor to the stored base stats. Example: with base power 10,
	/// PowerFactor 2 and a level whose value is 3, the stored power becomes 16. The result is
	/// written back into the base fields, so calling this again adds the growth a second time;
	/// reload the base values with SetBattingAttribute first.
	/// </summary>
	public void SetBattingAttributeByTier(CIGModelPlayer.EPlayerLevel a_eBattingLevelType)
	{
		
		int Tier;
		
		// Levels whose value is zero or negative give no growth.
		if(a_eBattingLevelType > 0)
			Tier = (int)a_eBattingLevelType;
		else 
			Tier = 0;
		
		
        // Reads the raw fields, not the buffed getters, so the coach buff is not stored into the
        // new values.
        Power = m_fPower + (Tier * PowerFactor); 
        Ability = m_fTiming + (Tier * AbilityFactor);
        Accuracy = m_fInline + (Tier * AccuracyFactor);
        Elevation = m_fElevation + (Tier * ElevationFactor);
						
	}
	
    /// <summary>
    /// Sets the player's batting attributes.
    /// </summary>
    /// <param name="a_PlayerBattingDetail">The batting attributes to set.</param>
	public void SetBattingAttribute(CPlayerBatting a_PlayerBattingDetail)
	{
        m_fPower = a_PlayerBattingDetail.m_fPower;
        m_fElevation = a_PlayerBattingDetail.m_fElevation;
        m_fTiming = a_PlayerBattingDetail.m_fTiming;
        m_fInline = a_PlayerBattingDetail.m_fInline;

        m_PowerFactor = a_PlayerBattingDetail.m_PowerFactor;
        m_AccuracyFactor = a_PlayerBattingDetail.m_AccuracyFactor;
        m_AbilityFactor = a_PlayerBattingDetail.m_AbilityFactor;
        m_ElevationFactor = a_PlayerBattingDetail.m_ElevationFactor;
	}

	
	
}


/// <summary>
/// Represents a player's bowling attributes.
/// </summary>
[System.Serializable]
public class CPlayerBowling
{
    /// <summary>
    /// Represents the player's bowling speed (power).
    /// </summary>
    public float m_fSpeed = 0f;

    /// <summary>
    /// Represents the player's bowling spin (ability).
    /// </summary>
    public float m_fSpin = 0f;
	
    /// <summary>
    /// Represents the player's bowling accuracy (accuracy).
    /// </summary>
    public float m_fAccuracy = 0f;
	
    /// <summary>
    /// The factor by which the player's speed increases for each tier. For eg, "Value of 3 player will be speed + SpeedFactor * 3.
    /// </summary>
    public float m_PowerFactor = 0.0f;
	
	
    /// <summary>
    /// The factor by which the player's accuracy increases for each tier. For eg, "Value of 3 player will be accuracy + AccuracyFactor * 3. 
    /// </summary>
    public float m_AccuracyFactor = 0.0f;

    /// <summary>
    /// The factor by which the player's ability increases for each tier. For eg, "Value of 3 player will be ability + AbilityFactor * 3. 
    /// </summary>
    public float m_AbilityFactor = 0.0f;
		
    /// <summary>
    /// Default constructor for the CPlayerBowling class.
    /// </summary>
	public CPlayerBowling() { }

    /// <summary>
    /// Copy constructor for the CPlayerBowling class.
    /// </summary>
    /// <param name="a_bowlingAttributes">The bowling attributes to copy.</param>
	public CPlayerBowling( CPlayerBowling a_bowlingAttributes )
    {
            m_fSpeed = a_bowlingAttributes.m_fSpeed;
            m_fSpin = a_bowlingAttributes.m_fSpin;
            m_fAccuracy = a_bowlingAttributes.m_fAccuracy;

            m_PowerFactor = a_bowlingAttributes.m_PowerFactor;
            m_AccuracyFactor = a_bowlingAttributes.m_AccuracyFactor;
            m_AbilityFactor = a_bowlingAttributes.m_AbilityFactor;
    }

    /// <summary>
    /// The player's bowling speed (power).
    /// </summary>
    public float Speed
    {
        // The bowling coach buff is added on each read and never stored, the same way as for
        // batting. Assigning a read value back would store the buff.
        get
        {
			if(CGameSettings.m_bIsBowlingCoachBuffOn)
				return m_fSpeed + CCoachBuff._BuffStatsBowling;
			else
				return m_fSpeed;
        }
        set
        {
            m_fSpeed = value;
        }
    }
    
    /// <summary>
    /// The player's bowling accuracy (accuracy).
    /// </summary>
    public float Accuracy
    {
        get
        {
			if(CGameSettings.m_bIsBowlingCoachBuffOn)
				return m_fAccuracy + CCoachBuff._BuffStatsBowling;
			else
				return m_fAccuracy;
        }
        set
        {
            m_fAccuracy = value;
        }
    }
	
    /// <summary>
    /// The player's bowling spin (ability).
    /// </summary>
	public float Ability
	{
        get
        {
			if(CGameSettings.m_bIsBowlingCoachBuffOn)
				return m_fSpin + CCoachBuff._BuffStatsBowling;
			else
				return m_fSpin;
        }

        set
        {
            m_fSpin = value;
        }
	}
		
	
    /// <summary>
    /// The factor by which the player's speed increases for each tier. For eg, "Value of 3 player will be speed + SpeedFactor * 3.
    /// </summary>
    public float SpeedFactor
    {
        get
        {
            return m_PowerFactor;
        }
        set
        {
            m_PowerFactor = value;
        }
    }

    /// <summary>
    /// The factor by which the player's accuracy increases for each tier. For eg, "Value of 3 player will be accuracy + AccuracyFactor * 3. 
    /// </summary>
    public float AccuracyFactor
    {
        get
        {
            return m_AccuracyFactor;
        }
        set
        {
            m_AccuracyFactor = value;
        }
    }

    /// <summary>
    /// The factor by which the player's ability increases for each tier. For eg, "Value of 3 player will be ability + AbilityFactor * 3. 
    /// </summary>
	public float AbilityFactor
	{
        get
        {
            return m_AbilityFactor;
        }
        set
        {
            m_AbilityFactor = value;
        }		
	}
		
	
    /// <summary>
    /// Sets the player's bowling attributes.
    /// </summary>
    /// <param name="a_bowlingAttributes">The bowling attributes to set.</param>
	public void SetBowlingAttribute(CPlayerBowling a_bowlingAttributes)
	{
		m_fSpeed = a_bowlingAttributes.m_fSpeed;
		m_fSpin = a_bowlingAttributes.m_fSpin;
		m_fAccuracy = a_bowlingAttributes.m_fAccuracy;

        m_PowerFactor = a_bowlingAttributes.m_PowerFactor;
        m_AccuracyFactor = a_bowlingAttributes.m_AccuracyFactor;
        m_AbilityFactor = a_bowlingAttributes.m_AbilityFactor;
	}
	
	
	
	/// <summary>
	/// Same growth rule as for batting, for example speed 20 with SpeedFactor 1.5 at level 2 gives
	/// 23. The result is stored back, so repeated calls add the growth again.
	/// </summary>
	public void SetBowlingAttributeByTier(CIGModelPlayer.EPlayerLevel m_eBowlingLevelType)
	{
		int Tier;
		
		if(m_eBowlingLevelType > 0)
			Tier = (int)m_eBowlingLevelType;
		else 
			Tier = 0;
		
		
		// Uses the raw fields, so the coach buff is not stored into the new values.
		Speed = m_fSpeed + (Tier * SpeedFactor); 
		Accuracy = m_fAccuracy + (Tier * AccuracyFactor);
		Ability = m_fSpin + (Tier * AbilityFactor);
						
	}
	
	
}



/// <summary>
/// Fielding stats have no coach buff, and their getters return the stored values unchanged.
/// </summary>
[System.Serializable]
public class CPlayerFielding
{
    public float m_fRunningSpeed = 0f;

    public float m_fDexterity = 0f;

    public float m_fThrowing = 0f;

    public float m_fReflexes = 0f;

    public float m_fCatching = 0f;

    /// <summary>
    /// Reflexes has no factor, so tier growth leaves m_fReflexes unchanged.
    /// </summary>
    float m_RunningSpeedFactor = 0f;
    float m_DexterityFactor = 0f;
    float m_CatchingFactor = 0f;
    float m_ThrowingFactor = 0f;

    public CPlayerFielding() { }

    public CPlayerFielding(CPlayerFielding a_fieldingAttributes)
    {
        m_fRunningSpeed = a_fieldingAttributes.m_fRunningSpeed;
        m_fDexterity = a_fieldingAttributes.m_fDexterity;
        m_fThrowing = a_fieldingAttributes.m_fThrowing;
        m_fReflexes = a_fieldingAttributes.m_fReflexes;
        m_fCatching = a_fieldingAttributes.m_fCatching;

        m_RunningSpeedFactor = a_fieldingAttributes.m_RunningSpeedFactor;
        m_DexterityFactor = a_fieldingAttributes.m_DexterityFactor;
        m_CatchingFactor = a_fieldingAttributes.m_CatchingFactor;
        m_ThrowingFactor = a_fieldingAttributes.m_ThrowingFactor;
    }


    public float RunningSpeed
    {
        get
        {
            return m_fRunningSpeed;
        }
        set
        {
            m_fRunningSpeed = value;
        }
    }

    public float Dexterity
    {
        get
        {
            return m_fDexterity;
        }
        set
        {
            m_fDexterity = value;
        }
    }

    public float Catching
    {
        get
        {
            return m_fCatching;
        }
        set
        {
            m_fCatching = value;
        }
    }

    public float Throwing
    {
        get
        {
            return m_fThrowing;
        }
        set
        {
            m_fThrowing = value;
        }
    }

    /// <summary>
    /// The factor by which the player's running speed increases for each tier. For eg, "Value of 3 player will be running speed + RunningSpeedFactor * 3.
    /// </summary>
    public float RunningSpeedFactor
    {
        get
        {
            return m_RunningSpeedFactor;
        }
        set
        {
            m_RunningSpeedFactor = value;
        }
    }

    /// <summary>
    /// The factor by which the player's dexterity increases for each tier. For eg, "Value of 3 player will be dexterity + DexterityFactor * 3.
    /// </summary>
    public float DexterityFactor
    {
        get
        {
            return m_DexterityFactor;
        }
        set
        {
            m_DexterityFactor = value;
        }
    }

	
	 public float CatchingFactor
    {
        get
        {
            return m_CatchingFactor;
        }
        set
        {
			m_CatchingFactor = value;
        }
    }
	
    /// <summary>
    /// The factor by which the player's throwing increases for each tier. For eg, "Value of 3 player will be throwing + ThrowingFactor * 3. 
    /// </summary>
    public float ThrowingFactor
    {
        get
        {
            return m_ThrowingFactor;
        }
        set
        {
            m_ThrowingFactor = value;
        }
    }

    /// <summary>
    /// Overwrites both the base stats and the factors, including reflexes, which tier growth leaves
    /// unchanged.
    /// </summary>
    public void SetPlayerFieldingAttributes(CPlayerFielding a_fieldingAttributes)
    {
        m_fRunningSpeed = a_fieldingAttributes.m_fRunningSpeed;
        m_fDexterity = a_fieldingAttributes.m_fDexterity;
        m_fThrowing = a_fieldingAttributes.m_fThrowing;
        m_fReflexes = a_fieldingAttributes.m_fReflexes;
        m_fCatching = a_fieldingAttributes.m_fCatching;

        m_RunningSpeedFactor = a_fieldingAttributes.m_RunningSpeedFactor;
        m_DexterityFactor = a_fieldingAttributes.m_DexterityFactor;
        m_CatchingFactor = a_fieldingAttributes.m_CatchingFactor;
        m_ThrowingFactor = a_fieldingAttributes.m_ThrowingFactor;
    }

    /// <summary>
    /// Grows running speed, dexterity, catching and throwing by Tier times each factor. The result
    /// is stored back, so a second call adds the growth again.
    /// </summary>
    public void SetFieldingAttributeByTier(CIGModelPlayer.EPlayerLevel m_eBowlingLevelType)
    {
        int Tier;

        if (m_eBowlingLevelType > 0)
            Tier = (int)m_eBowlingLevelType;
        else
            Tier = 0;

        RunningSpeed = m_fRunningSpeed + (Tier * RunningSpeedFactor);
        Dexterity = m_fDexterity + (Tier * DexterityFactor);
        Catching = m_fCatching + (Tier * CatchingFactor);
        Throwing = m_fThrowing + (Tier * ThrowingFactor);
    }
}




[System.Serializable]
public class CActiveObject
{
    public GameObject m_Object;
    public bool m_Active;

}


/// <summary>
/// m_ListOfPlayer is not created here, so it stays null until it is assigned.
/// </summary>
[System.Serializable]
public class CActiveTeam
{
    public int m_iID;
    public string m_strTeamName;
    public List<CIGPlayer> m_ListOfPlayer;
}
