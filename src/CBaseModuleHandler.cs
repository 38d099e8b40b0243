/*
 * Base component for module handlers: on Awake it registers itself with the CGameModuleHandler
 * singleton through the virtual Initialize, and on OnDestroy it removes itself again. Subclasses
 * override Initialize, the avatar setup coroutines and DestroyAvatar, and tag themselves with an
 * EModuleHandler value, which stays None unless set.
 */
using UnityEngine;
using System.Collections;

public class CBaseModuleHandler : CObjectBehaviour
{
    #region DECLARE
    public enum EModuleHandler
    {
        None,
        InGameModule,
        CameraModule,
        FieldingModule,
        WicketKeeperModule,
        UmpireModule,
        BatsmanModule,
        StumpsModule,
    };

    private EModuleHandler m_eModuleHandler = EModuleHandler.None;
    
    public EModuleHandler ModuleHandlerType
    {
        get { return m_eModuleHandler; }
        set { m_eModuleHandler = value; }
    }
    #endregion

    #region Game Manager Callback
    // As per the Game Flow Structure , first start will be called .
    protected override void OnStart()
    {
        base.OnStart();
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    #endregion

    #region OLD STRUCTURE 
    /// <summary>
    /// Awake is private, so subclasses extend Initialize instead; an override that skips
    /// base.Initialize leaves the handler out of the shared list.
    /// </summary>
    private void Awake()
    {
        Initialize();
    }

    public virtual void Initialize()
    {
        CGameModuleHandler.Instance.AddModuleHandlerToList(this);
    }

	public virtual IEnumerator  SetupAvatar()
	{
		yield return null;
	}

    public virtual IEnumerator SetupAvatarForNets()
    {
        yield return null;
    }

    public virtual void DestroyAvatar()
    {
    }
    #endregion

    /// <summary>
    /// Undoes the registration made in Initialize, so the list does not keep destroyed handlers.
    /// </summary>
    private void OnDestroy()
    {
        CGameModuleHandler.Instance.RemoveModuleHandlerFromList(this);
    }
}
