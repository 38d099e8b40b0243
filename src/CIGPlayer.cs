/*
 * Builds and drives an in-game cricket player's visual model. The Make* builders each compose
 * asset names from a role prefix, a part label, the player's enum choices and a normalized team
 * name, and hand each name to CSkinMeshModel.MakeBodyPart with the requested tier. They then pick
 * a domestic or standard logo from the player's team record and set progression visibility through
 * ShowProgression. The Swap methods copy identity, appearance and skill data from another player
 * into m_IGPlayer. OnStart prepares mesh combining and night shadows, OnGameUpdate ticks the
 * shadows each frame, and the Animator wrappers forward to m_Animator, which must first be
 * assigned through the Animator property.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class CIGPlayer : CObjectBehaviour
{
	//All Objects
	public CIGModelPlayer m_IGPlayer;
	private bool m_bFoldout = false;
	public GameObject m_Player;
	public Animation m_Animation;
	/// <summary>
	/// Objects toggled by SetActiveObject; each entry pairs a GameObject with the m_Active flag it
	/// is matched against.
	/// </summary>
	public List<CActiveObject> m_lstGameObject;
	/// <summary>
	/// Mesh combine helpers started in OnStart only when CGameFSM.s_bCombineMesh is set; null
	/// entries are skipped.
	/// </summary>
	public List<CCombineAndAtlas> m_lstOfCombineAssets;
	/// <summary>
	/// Optional; when present it is started in OnStart and updated on every game update.
	/// </summary>
	public CNightShadowManager m_NightShadowManager;
	public GameObject m_RealTimeShadowObject;
	public GameObject m_NightShadowObject;
    /// <summary>
    /// Stays null until the Animator property is assigned; every animator wrapper below
    /// dereferences it without a check.
    /// </summary>
    private Animator m_Animator = null;
    private CAvatarController m_AvatarController;
    public Animator m_ShadowAnimator;
    public CIGModelPlayer IGPlayer
	{
		get
		{
			return m_IGPlayer;
		}
		set
		{
			m_IGPlayer = value;
		}
	}

	/// <summary>
	/// Copies every group of data from aIGPlayer into m_IGPlayer in one direction only; nothing
	/// here modifies aIGPlayer. Both players and both PlayerModelDetail objects must be non-null.
	/// </summary>
	public void SwapData(CIGModelPlayer aIGPlayer)
	{
		SwapEnumsData(aIGPlayer);
		SwapOnlyBattingData(aIGPlayer);
		SwapOnlyBowlingData(aIGPlayer);
		SwapOnlyFieldingData(aIGPlayer);
    }

	/// <summary>
	/// Appearance choices are assigned one by one onto the existing PlayerModelDetail rather than
	/// replacing that object, and the meshes are not rebuilt until a Make* builder runs again.
	/// </summary>
	public void SwapEnumsData(CIGModelPlayer aIGPlayer)
	{
		//Enums will be swaped
		m_IGPlayer.m_iID = aIGPlayer.m_iID;
		m_IGPlayer.m_eBattingTier = aIGPlayer.m_eBattingTier;
		m_IGPlayer.m_eBowlingTier = aIGPlayer.m_eBowlingTier;
		m_IGPlayer.m_eBattingLevelType = aIGPlayer.m_eBattingLevelType;
		m_IGPlayer.m_eBowlingLevelType = aIGPlayer.m_eBowlingLevelType;
		m_IGPlayer.m_iPlayerWCBattingLevel = aIGPlayer.m_iPlayerWCBattingLevel;
		m_IGPlayer.m_iPlayerWCBowlingLevel = aIGPlayer.m_iPlayerWCBowlingLevel;
		m_IGPlayer.m_PlayerType = aIGPlayer.m_PlayerType;
		m_IGPlayer.m_strPlayerName = aIGPlayer.m_strPlayerName;
		m_IGPlayer.PlayerBowlerType = aIGPlayer.PlayerBowlerType;
        
		m_IGPlayer.PlayerModelDetail.m_PlayerHeadType = aIGPlayer.PlayerModelDetail.m_PlayerHeadType;
		m_IGPlayer.PlayerModelDetail.m_PlayerHairStyle = aIGPlayer.PlayerModelDetail.m_PlayerHairStyle;
		m_IGPlayer.PlayerModelDetail.m_PlayerBeardStyle = aIGPlayer.PlayerModelDetail.m_PlayerBeardStyle;
		m_IGPlayer.PlayerModelDetail.m_PlayerBat = aIGPlayer.PlayerModelDetail.m_PlayerBat;
		m_IGPlayer.PlayerModelDetail.m_PlayerBody = aIGPlayer.PlayerModelDetail.m_PlayerBody;
		m_IGPlayer.PlayerModelDetail.m_PlayerHelmet = aIGPlayer.PlayerModelDetail.m_PlayerHelmet;
		m_IGPlayer.PlayerModelDetail.m_PlayerGloves = aIGPlayer.PlayerModelDetail.m_PlayerGloves;
		m_IGPlayer.PlayerModelDetail.m_PlayerLogo = aIGPlayer.PlayerModelDetail.m_PlayerLogo;
		m_IGPlayer.PlayerModelDetail.m_PlayerPad = aIGPlayer.PlayerModelDetail.m_PlayerPad;
		m_IGPlayer.PlayerModelDetail.m_PlayerProgression = aIGPlayer.PlayerModelDetail.m_PlayerProgression;
		m_IGPlayer.PlayerModelDetail.m_PlayerShoe = aIGPlayer.PlayerModelDetail.m_PlayerShoe;
		m_IGPlayer.PlayerModelDetail.m_PlayerGoggles = aIGPlayer.PlayerModelDetail.m_PlayerGoggles;
		m_IGPlayer.PlayerModelDetail.m_PlayerCap = aIGPlayer.PlayerModelDetail.m_PlayerCap;
		m_IGPlayer.PlayerModelDetail.m_SkillType = aIGPlayer.PlayerModelDetail.m_SkillType;
		m_IGPlayer.PlayerModelDetail.m_CharacterType = aIGPlayer.PlayerModelDetail.m_CharacterType;
		m_IGPlayer.PlayerModelDetail.m_eCharacterHeight = aIGPlayer.PlayerModelDetail.m_eCharacterHeight;
		m_IGPlayer.PlayerModelDetail.m_eBattingHand = aIGPlayer.PlayerModelDetail.m_eBattingHand;
		m_IGPlayer.PlayerModelDetail.m_eBowlingHand = aIGPlayer.PlayerModelDetail.m_eBowlingHand;
		m_IGPlayer.PlayerModelDetail.m_BowlingAnimation = aIGPlayer.PlayerModelDetail.m_BowlingAnimation;
		m_IGPlayer.PlayerModelDetail.m_bWicketKeeper = aIGPlayer.PlayerModelDetail.m_bWicketKeeper;

	}

	/// <summary>
	/// Assigns the whole batting data at once, unlike the field-by-field copy in SwapEnumsData;
	/// bowling and fielding below work the same way.
	/// </summary>
	public void SwapOnlyBattingData(CIGModelPlayer aIGPlayer)
	{
		m_IGPlayer.PlayerBatting = aIGPlayer.PlayerBatting;
	}

	public void SwapOnlyBowlingData(CIGModelPlayer aIGPlayer)
	{
		m_IGPlayer.PlayerBowling = aIGPlayer.PlayerBowling;
	}

	public void SwapOnlyFieldingData(CIGModelPlayer aIGPlayer)
	{
		m_IGPlayer.PlayerFielding = aIGPlayer.PlayerFielding;
	}

	public bool Foldout {
		get { return m_bFoldout; }
		set { m_bFoldout = value; }
	}

	/// <summary>
	/// Empty hook that subclasses may override.
	/// </summary>
	public virtual void setupPlayer()
	{
	}

	/// <summary>
	/// Calls MakeBatsmanPlayerModel on the model detail. For a Bowler it then shows only the list
	/// objects flagged m_Active false, and for a Fielder only those flagged true. Any other skill
	/// type leaves m_lstGameObject as it was, and a null PlayerModelDetail only logs a message.
	/// </summary>
	public void MakeWholeBodyByParts()
	{
		if(m_IGPlayer.PlayerModelDetail != null)
		{

			m_IGPlayer.PlayerModelDetail.MakeBatsmanPlayerModel();

			switch(m_IGPlayer.PlayerModelDetail.m_SkillType)
			{
			case CPlayerModel.ESkillType.Bowler:
				SetActiveObject(false);
				break;

			case CPlayerModel.ESkillType.Fielder:
				SetActiveObject(true);
				break;
			}
		}
		else
		{
			DebugUtils.Log("Player Model is NULL can't make Model");
		}
	}

	/// <summary>
	/// An object is shown when its stored m_Active flag matches a_bActive: true for the fielder
	/// model, false for the bowler model.
	/// </summary>
	public void SetActiveObject(bool a_bActive)
	{
		foreach(CActiveObject l_ActiveObj in m_lstGameObject)
		{
			// An entry with m_Active true is hidden for a bowler (true == false is false) and
			// shown for a fielder (true == true).
			l_ActiveObj.m_Object.SetActive(l_ActiveObj.m_Active == a_bActive);
		}

	}


	protected override void OnStart()
	{
		base.OnStart();
        

		// Combining runs only when the global flag is on and a list was assigned.
		if(CGameFSM.s_bCombineMesh && m_lstOfCombineAssets != null)
		{
			foreach(CCombineAndAtlas l_CombineObject in m_lstOfCombineAssets)
			{
				if(l_CombineObject != null)
				{
					// The player's name is set as each combiner's folder name before DoStart is
					// called, so m_IGPlayer must already be assigned whenever combining is on.
					l_CombineObject.m_strFolderName = m_IGPlayer.m_strPlayerName;
					l_CombineObject.DoStart();
				}
			}
		}

		if(m_NightShadowManager != null)
		{
			m_NightShadowManager.DoStart();
		}
	}

	/// <summary>
	/// Runs the base update first, then ticks the night shadow manager with the same delta time.
	/// </summary>
	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);

		if(m_NightShadowManager != null)
		{
			m_NightShadowManager.GameUpdate(a_fDeltaTime);
		}
	}

	//*****************************************************
	//Animator Code
	//*****************************************************

	public Animator Animator{

		get{
			return m_Animator;
		}

		set{
			m_Animator = value;
		}
	}
	public CAvatarController AvatarController{

		get{
			return m_AvatarController;
		}

		set{
			m_AvatarController = value;
		}
	}


	protected void SetRuntimeAnimator(RuntimeAnimatorController aRunTimeAnimController)
    {
		m_Animator.runtimeAnimatorController = aRunTimeAnimController;
    }

	/// <summary>
	/// The int overloads take a hash such as one from Animator.StringToHash; the string overloads
	/// take the parameter name.
	/// </summary>
	public void SetAnimatorParameter(int aHashValue, bool aBool)
    {
        m_Animator.SetBool(aHashValue, aBool);
        
    }
	public void SetAnimatorParameter(string aParameterName, bool aBool)
	{
		m_Animator.SetBool(aParameterName, aBool);
	}
	public void SetAnimatorParameter(int aParameterName, float aFloat)
	{
		m_Animator.SetFloat(aParameterName, aFloat);
	}
	public void SetAnimatorParameter(string aParameterName, float aValue)
	{
		m_Animator.SetFloat(aParameterName, aValue);
	}

    public void SetAnimatorTrigger(int aHash)
    {
        m_Animator.SetTrigger(aHash);
    }

    /// <summary>
    /// Makes the same call as the protected ResetTriggerInAnimator, but is public.
    /// </summary>
    public void ReSetAnimatorTrigger(int aHash)
    {
        m_Animator.ResetTrigger(aHash);
    }
    
    public void PlayAnimationInAnimator(int aHashValue)
    {
        m_Animator.Play(aHashValue);

    }

    public void SetRootMotionInAnimator(bool aApplyRootMotion)
    {
        m_Animator.applyRootMotion = aApplyRootMotion;
    }

    /// <summary>
    /// Unity honours IK goal calls only when they are made during the animator's IK pass
    /// (OnAnimatorIK), so this setter and the weight setter are meant to be called from there.
    /// </summary>
    protected void SetIKPositionInAnimator(AvatarIKGoal avatarIKGoal, Vector3 aPos)
    {
        m_Animator.SetIKPosition(avatarIKGoal, aPos);
    }

    protected void SetIKPositionWeightInAnimator(AvatarIKGoal avatarIKGoal, float aValue)
    {
        m_Animator.SetIKPositionWeight(avatarIKGoal, aValue);
    }

	public void SetAnimatorSpeed(float a_AnimationTargetSpeed)
	{
		m_Animator.speed = a_AnimationTargetSpeed;
	}

    protected void ResetTriggerInAnimator(int aHash)
    {
        m_Animator.ResetTrigger(aHash);
    }
    
    protected void SetLookAtPositionInAnimator(Vector3 aPos)
    {
        m_Animator.SetLookAtPosition(aPos);
    }

    /// <summary>
    /// Arguments go to Animator.SetLookAtWeight in order: overall weight, then body, head, eyes and
    /// clamp weight.
    /// </summary>
    protected void SetLookAtWeightInAnimator(float p1, float p2, float p3, float p4, float p5)
    {
        m_Animator.SetLookAtWeight(p1, p2, p3, p4, p5);
    }


	/// <summary>
	/// Matches the raw name exactly and case-sensitively, before any space stripping or
	/// lowercasing. "user1" gives "Logo_User1"; anything else, including "User1", gives "Logo".
	/// </summary>
	public string GetLogoPath(string a_strTeamName)
	{	
		string l_strAssets = "Logo";

		if(a_strTeamName.Equals("user1"))
		{
			l_strAssets = "Logo_User1";
		}
		return l_strAssets;
	}

	/// <summary>
	/// Thin forwarder; a_model is dereferenced directly, so it must be non-null.
	/// </summary>
	private void setBodyPart(CSkinMeshModel a_model,string path ,CIGModelPlayer.EPlayerTier a_tierType)
	{
		a_model.MakeBodyPart(path, a_tierType);
	}

	/// <summary>
	/// Only toggles the renderer; the mesh and material already on it stay assigned.
	/// </summary>
	private void setActiveMesh(CSkinMeshModel a_model,bool a_active)
	{
		a_model.m_ModelSkinMeshRenderer.enabled = a_active;
	}

	/// <summary>
	/// Loads every batsman part from names prefixed "AssetsBatsman". The team name loses its spaces
	/// and is lowercased, so "New Zealand" becomes "newzealand" and the body asset is
	/// "AssetsBatsmanBody" + the body enum's name + "_newzealand". m_IGPlayer and its
	/// PlayerModelDetail must be set, and the player's ID must resolve to player data and a team.
	/// </summary>
	public void MakeBatsman(string a_strTeamName, CIGModelPlayer.EPlayerTier a_tierType,bool a_userTeam)
	{

		string l_strAssets = "AssetsBatsman";

		string l_strTeamName = a_strTeamName.Replace(" ", string.Empty).ToLower();
		
		CPlayerModel l_model = m_IGPlayer.PlayerModelDetail;

		// Handedness selects both the head asset and the pad asset; the pad name comes from the
		// team alone, not from m_PlayerPad.
		if(l_model.m_eBattingHand == CPlayerModel.EPlayerHandness.Right)
		{
			setBodyPart(l_model.m_HeadModel, l_strAssets+"Head"+ l_model.m_PlayerHeadType.ToString(),a_tierType);
			setBodyPart(l_model.m_PadModel, l_strAssets + "Padpad_" + l_strTeamName,a_tierType);

		}
		else
		{
			setBodyPart(l_model.m_HeadModel, l_strAssets+"Head_Lefty"+ l_model.m_PlayerHeadType.ToString(),a_tierType);
			setBodyPart(l_model.m_PadModel, l_strAssets + "Pad_Leftypad_" + l_strTeamName,a_tierType);
		}



		// A None style disables the hair renderer instead of loading a part; the beard below
		// follows the same rule.
		if(l_model.m_PlayerHairStyle == CPlayerModel.EPlayerHairStyle.None)
		{
			setActiveMesh(l_model.m_HairModel, false);
		}
		else
		{
			setBodyPart(l_model.m_HairModel, l_strAssets+"Hair"+ l_model.m_PlayerHairStyle.ToString(),a_tierType);
		}

		if(l_model.m_PlayerBeardStyle == CPlayerModel.EPlayerBeardStyle.None)
		{
			setActiveMesh(l_model.m_BeardModel, false);
		}
		else
		{
			setBodyPart(l_model.m_BeardModel, l_strAssets + "Beard"+ l_model.m_PlayerBeardStyle.ToString(),a_tierType);
		}
		setBodyPart(l_model.m_BatModel, l_strAssets+"Bat"+ l_model.m_PlayerBat.ToString(),a_tierType);
		setBodyPart(l_model.m_BodyModel, l_strAssets + "Body" + l_model.m_PlayerBody.ToString() + "_" + l_strTeamName,a_tierType);
		setBodyPart(l_model.m_GlovesModel, l_strAssets+"Gloves"+ l_model.m_PlayerGloves.ToString(),a_tierType);
		setBodyPart(l_model.m_HelmetModel, l_strAssets + "Helmethelmet_" + l_strTeamName,a_tierType);


		// The team is looked up from master data through the player's ID, so the logo follows the
		// team the player belongs to rather than a_strTeamName. Neither lookup result is
		// null-checked.
		CPlayerData l_playerData = Singleton<CMasterTables>.Instance.GetPlayerDataById(m_IGPlayer.m_iID);
		CIGTeam l_IGTeam =  CGameFSM.Instance.m_TeamData.GetTeamByID(l_playerData.m_TeamId);

		string l_domesticCompetitionTeamCode = l_IGTeam.m_strAssetExtension;

		// A domestic team gets a logo built from its asset extension and team name. For example,
		// extension "abc_domestic" with team "Big-City Side" gives "abc_Big-City Side", then
		// "abc_BigCitySide" once spaces and hyphens are removed, then "abc_bigcityside", which
		// loads "AssetsBatsmanLogo_Domesticlogo_abc_bigcityside".
		if(l_domesticCompetitionTeamCode.Contains("_domestic"))
		{
			string l_domesticShortName = l_domesticCompetitionTeamCode.Replace("_domestic", string.Empty);
			l_domesticShortName = l_domesticShortName+"_"+l_IGTeam.m_strTeamName;
			l_domesticShortName = l_domesticShortName.Replace(" ", string.Empty).Replace("-", string.Empty);
			l_domesticShortName = l_domesticShortName.ToLower();
            setBodyPart(l_model.m_LogoModel, l_strAssets + "Logo_Domesticlogo_" + l_domesticShortName,a_tierType);
		}
		else
		{
			//standard 
			setBodyPart(l_model.m_LogoModel, l_strAssets+GetLogoPath(a_strTeamName)+ l_model.m_PlayerLogo.ToString(),a_tierType);
		}

		setBodyPart(l_model.m_ProgressionModel, l_strAssets + "Progression" + l_model.m_PlayerProgression.ToString(),a_tierType);
		setBodyPart(l_model.m_ShoeModel, l_strAssets+"Shoes"+ l_model.m_PlayerShoe.ToString(),a_tierType);


		// Runs last, so the progression part loaded above is shown or hidden according to the game
		// mode and the team.
		ShowProgression(l_model,a_userTeam);

	}


	/// <summary>
	/// Builds a wicket keeper from "AssetsWicketKeeper" assets, but takes the hair, beard, cap and
	/// goggles from bowler asset names. Unlike the batsman, the head ignores handedness and the pad
	/// name uses m_PlayerPad plus the team.
	/// </summary>
	public void MakeWicketKeeper(string a_strTeamName, CIGModelPlayer.EPlayerTier a_tierType,bool a_userTeam)
    {

		string l_strAssets = "AssetsWicketKeeper";

		string l_strTeamName = a_strTeamName.Replace(" ", string.Empty).ToLower();

        CPlayerModel l_model = m_IGPlayer.PlayerModelDetail;


		setBodyPart(l_model.m_HeadModel, l_strAssets+"Head"+ l_model.m_PlayerHeadType.ToString(),a_tierType);

		if(l_model.m_PlayerHairStyle == CPlayerModel.EPlayerHairStyle.None)
		{
			setActiveMesh(l_model.m_HairModel, false);
		}
		else
		{
			setBodyPart(l_model.m_HairModel, "AssetsBowlerFielderHair"+ l_model.m_PlayerHairStyle.ToString(),a_tierType);
		}

		if(l_model.m_PlayerBeardStyle == CPlayerModel.EPlayerBeardStyle.None)
		{
			setActiveMesh(l_model.m_BeardModel, false);
		}
		else
		{
			setBodyPart(l_model.m_BeardModel, "AssetsBowlerBeard"+ l_model.m_PlayerBeardStyle.ToString(),a_tierType);
		}
		setBodyPart(l_model.m_BodyModel, l_strAssets + "Body" + l_model.m_PlayerBody.ToString() + "_" + l_strTeamName,a_tierType);
		setBodyPart(l_model.m_GlovesModel, l_strAssets+"Gloves"+ l_model.m_PlayerGloves.ToString(),a_tierType);



  		CPlayerData l_playerData = Singleton<CMasterTables>.Instance.GetPlayerDataById(m_IGPlayer.m_iID);
		CIGTeam l_IGTeam =  CGameFSM.Instance.m_TeamData.GetTeamByID(l_playerData.m_TeamId);

		string l_domesticCompetitionTeamCode = l_IGTeam.m_strAssetExtension;

		if(l_domesticCompetitionTeamCode.Contains("_domestic"))
		{
			string l_domesticShortName = l_domesticCompetitionTeamCode.Replace("_domestic", string.Empty);
			l_domesticShortName = l_domesticShortName+"_"+l_IGTeam.m_strTeamName;
			l_domesticShortName = l_domesticShortName.Replace(" ", string.Empty).Replace("-", string.Empty);
			l_domesticShortName = l_domesticShortName.ToLower();
			setBodyPart(l_model.m_LogoModel, l_strAssets + "Logo_Domesticlogo_" + l_domesticShortName,a_tierType);
		}
		else
		{
			//standard 
			setBodyPart(l_model.m_LogoModel, l_strAssets+GetLogoPath(a_strTeamName)+ l_model.m_PlayerLogo.ToString(),a_tierType);
		}

		setBodyPart(l_model.m_PadModel, l_strAssets + "Pad" + l_model.m_PlayerPad.ToString() + "_" + l_strTeamName,a_tierType);
		setBodyPart(l_model.m_ProgressionModel, l_strAssets + "Progression" + l_model.m_PlayerProgression.ToString(),a_tierType);
		setBodyPart(l_model.m_ShoeModel, l_strAssets+"Shoes"+ l_model.m_PlayerShoe.ToString(),a_tierType);

		// With no cap chosen the keeper still gets a cap, the fixed cap_01 design in team colours:
		// team "New Zealand" loads "AssetsBowlerCapcap_01_newzealand".
		if(l_model.m_PlayerCap == CPlayerModel.EPlayerCap.None)
		{
			setBodyPart(l_model.m_CapModel, "AssetsBowlerCapcap_01_" + l_strTeamName,a_tierType);
		}
		else
		{
			setBodyPart(l_model.m_CapModel, "AssetsBowlerCap"+ l_model.m_PlayerCap.ToString() + "_" + l_strTeamName,a_tierType);
		}

		// Goggles are loaded in every case here, with no None check.
		setBodyPart(l_model.m_GogglesModel, "AssetsBowlerGoggles"+ l_model.m_PlayerGoggles.ToString(),a_tierType);

		ShowProgression(l_model,a_userTeam);
		
    }


	/// <summary>
	/// Like the other builders, this team name has its spaces removed and is lowercased for the
	/// body asset name.
	/// </summary>
	public void MakeBowlerPlayer(string a_teamName,CIGModelPlayer.EPlayerTier a_tierType,bool a_userTeam)
    {
		string l_strAssets = "AssetsBowler";
		string type = a_teamName.Replace(" ", string.Empty).ToLower();
        // Logs the normalized team name that is used in the body asset name.
        DebugUtils.Log("teamname " + type);

        CPlayerModel l_model = m_IGPlayer.PlayerModelDetail;

		// Bowler builds never load a cap or goggles; those renderers and the fielder hair are
		// disabled at the end when present.
		setBodyPart(l_model.m_HeadModel, l_strAssets+"Head"+ l_model.m_PlayerHeadType.ToString(),a_tierType);

		if(l_model.m_PlayerBeardStyle == CPlayerModel.EPlayerBeardStyle.None)
		{
			setActiveMesh(l_model.m_BeardModel, false);
		}
		else
		{
			setBodyPart(l_model.m_BeardModel, l_strAssets+"Beard"+ l_model.m_PlayerBeardStyle.ToString(),a_tierType);
		}

		setBodyPart(l_model.m_BodyModel, l_strAssets + "Body" + l_model.m_PlayerBody.ToString() + "_" + type,a_tierType);


		CPlayerData l_playerData = Singleton<CMasterTables>.Instance.GetPlayerDataById(m_IGPlayer.m_iID);
		CIGTeam l_IGTeam =  CGameFSM.Instance.m_TeamData.GetTeamByID(l_playerData.m_TeamId);

		string l_domesticCompetitionTeamCode = l_IGTeam.m_strAssetExtension;

		if(l_domesticCompetitionTeamCode.Contains("_domestic"))
		{
			string l_domesticShortName = l_domesticCompetitionTeamCode.Replace("_domestic", string.Empty);
			l_domesticShortName = l_domesticShortName+"_"+l_IGTeam.m_strTeamName;
			l_domesticShortName = l_domesticShortName.Replace(" ", string.Empty).Replace("-", string.Empty);
			l_domesticShortName = l_domesticShortName.ToLower();
            setBodyPart(l_model.m_LogoModel, l_strAssets + "Logo_Domesticlogo_" + l_domesticShortName,a_tierType);
		}
		else
		{
			//standard 
			setBodyPart(l_model.m_LogoModel, l_strAssets+GetLogoPath(a_teamName)+ l_model.m_PlayerLogo.ToString(),a_tierType);
		}


		setBodyPart(l_model.m_ProgressionModel, l_strAssets + "Progression" + l_model.m_PlayerProgression.ToString(),a_tierType);



		if(l_model.m_PlayerHairStyle == CPlayerModel.EPlayerHairStyle.None)
		{
			setActiveMesh(l_model.m_HairModel, false);
		}
		else
		{
            // The hair renderer is re-enabled before loading, because a None style on an earlier
            // build disables it and loading a part only swaps the mesh and material.
            if (l_model.m_HairModel != null)
            {
                setActiveMesh(l_model.m_HairModel, true);
            }
            
			setBodyPart(l_model.m_HairModel, l_strAssets+"BowlerHair"+ l_model.m_PlayerHairStyle.ToString(),a_tierType);
		}

        setBodyPart(l_model.m_ShoeModel, l_strAssets+"Shoes"+ l_model.m_PlayerShoe.ToString(),a_tierType);

        // These three models are null-checked before hiding, unlike the parts loaded above.
        if (l_model.m_GogglesModel != null)
        {
            setActiveMesh(l_model.m_GogglesModel, false);
        }

        if (l_model.m_FielderHairModel != null)
        {
            setActiveMesh(l_model.m_FielderHairModel, false);
        }

        if (l_model.m_CapModel != null)
        {
            setActiveMesh(l_model.m_CapModel, false);
        }
        
		ShowProgression(l_model,a_userTeam);


    }

	/// <summary>
	/// Builds a fielder from the same "AssetsBowler" assets as the bowler; the cap choice decides
	/// which hair model is used.
	/// </summary>
	public void MakeFielderPlayer(string a_teamName,CIGModelPlayer.EPlayerTier a_tierType,bool a_userTeam)
    {
		string l_strAssets = "AssetsBowler";

		string l_strTeamName = a_teamName.Replace(" ", string.Empty).ToLower();
        CPlayerModel l_model = m_IGPlayer.PlayerModelDetail;

		setBodyPart(l_model.m_HeadModel, l_strAssets+"Head"+ l_model.m_PlayerHeadType.ToString(),a_tierType);

		if(l_model.m_PlayerBeardStyle == CPlayerModel.EPlayerBeardStyle.None)
		{
			setActiveMesh(l_model.m_BeardModel, false);
		}
		else
		{
			setBodyPart(l_model.m_BeardModel, l_strAssets+"Beard"+ l_model.m_PlayerBeardStyle.ToString(),a_tierType);
		}

		setBodyPart(l_model.m_BodyModel, l_strAssets + "Body" + l_model.m_PlayerBody.ToString() + "_" + l_strTeamName,a_tierType);

		CPlayerData l_playerData = Singleton<CMasterTables>.Instance.GetPlayerDataById(m_IGPlayer.m_iID);
		CIGTeam l_IGTeam =  CGameFSM.Instance.m_TeamData.GetTeamByID(l_playerData.m_TeamId);

		string l_domesticCompetitionTeamCode = l_IGTeam.m_strAssetExtension;

		if(l_domesticCompetitionTeamCode.Contains("_domestic"))
		{
			string l_domesticShortName = l_domesticCompetitionTeamCode.Replace("_domestic", string.Empty);
			l_domesticShortName = l_domesticShortName+"_"+l_IGTeam.m_strTeamName;
			l_domesticShortName = l_domesticShortName.Replace(" ", string.Empty).Replace("-", string.Empty);
			l_domesticShortName = l_domesticShortName.ToLower();
            setBodyPart(l_model.m_LogoModel, l_strAssets + "Logo_Domesticlogo_" + l_domesticShortName,a_tierType);
		}
		else
		{
			//standard 
			setBodyPart(l_model.m_LogoModel, l_strAssets+GetLogoPath(a_teamName)+ l_model.m_PlayerLogo.ToString(),a_tierType);
		}
		setBodyPart(l_model.m_ProgressionModel, l_strAssets + "Progression" + l_model.m_PlayerProgression.ToString(),a_tierType);
		setBodyPart(l_model.m_ShoeModel, l_strAssets+"Shoes"+ l_model.m_PlayerShoe.ToString(),a_tierType);


		// Without a cap the regular hair model carries the hair, and the goggles, fielder hair and
		// cap are hidden.
		if(l_model.m_PlayerCap == CPlayerModel.EPlayerCap.None)
        {
            if (l_model.m_PlayerHairStyle == CPlayerModel.EPlayerHairStyle.None)
            {
                setActiveMesh(l_model.m_HairModel, false);
            }
            else
            {
                setBodyPart(l_model.m_HairModel, l_strAssets + "BowlerHair" + l_model.m_PlayerHairStyle.ToString(), a_tierType);
            }

            if (l_model.m_GogglesModel != null)
            {
                setActiveMesh(l_model.m_GogglesModel, false);
            }

            if (l_model.m_FielderHairModel != null)
            {
                setActiveMesh(l_model.m_FielderHairModel, false);
            }

            if (l_model.m_CapModel != null)
            {
                setActiveMesh(l_model.m_CapModel, false);
            }
            
        }
		else
        {
            // With a cap the fielder hair model is used, the cap and goggles are loaded, and the
            // regular hair is hidden; team "New Zealand" loads "AssetsBowlerCap" + the cap's enum
            // name + "_newzealand".
            if (l_model.m_PlayerHairStyle == CPlayerModel.EPlayerHairStyle.None)
			{
				setActiveMesh(l_model.m_FielderHairModel, false);
			}
			else
			{
				setBodyPart(l_model.m_FielderHairModel, l_strAssets+"FielderHair"+ l_model.m_PlayerHairStyle.ToString(),a_tierType);
			}

			setBodyPart(l_model.m_CapModel, l_strAssets + "Cap" + l_model.m_PlayerCap.ToString() + "_" + l_strTeamName,a_tierType);
			setBodyPart(l_model.m_GogglesModel, l_strAssets+"Goggles"+ l_model.m_PlayerGoggles.ToString(),a_tierType);

            if (l_model.m_HairModel != null)
            {
                setActiveMesh(l_model.m_HairModel, false);
            }
            
        }

		ShowProgression(l_model,a_userTeam);

    }

	/// <summary>
	/// Shows the progression part only in World Tour mode and only for the user's team; every other
	/// mode hides it.
	/// </summary>
	private void ShowProgression(CPlayerModel modelpart,bool a_bUserTeam)
	{

        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            setActiveMesh(modelpart.m_ProgressionModel, a_bUserTeam);
        }
        else
        {
            setActiveMesh(modelpart.m_ProgressionModel, false);
        }
	}
}
