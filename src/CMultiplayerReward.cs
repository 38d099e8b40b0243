/*
 * Loads the multiplayer reward master data through MasterBase as a lazily created singleton.
 * LoadData and LoadDataCallBack pass the shared static instance by reference, together with a
 * factory that builds a new object from JSON, to the base loaders. After loading, PostLoadData
 * reports this master type to CGameFSM.
 */
using UnityEngine;
using System;

[Serializable]
public class CMultiplayerReward : MasterBase {

    [NonSerialized]
    private static CMultiplayerReward m_objCMultiplayerReward;
    /// <summary>
    /// This field hides the base class field of the same name, so the load methods copy it into
    /// base.m_masterType before calling the base loaders.
    /// </summary>
    protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.multiplayerReward;

    public CMultiplayerReward()
    {
        // Both constructors start with version -1, and every instance reports the
        // multiplayerReward type.
        m_masterType = MasterBase.EMasterType.multiplayerReward;
        this.m_iVersion = -1;
    }

    public CMultiplayerReward(JSON a_objJSON)
    {
        this.m_iVersion = -1;
        m_masterType = MasterBase.EMasterType.multiplayerReward;

        if (NetworkManager.Instance.IsOnline)
        {
            JSON load_mutlipleReward_json = a_objJSON["league"];
        }
    }

    protected override string ResourceName
    {
        get
        {
            return "MultiplayerReward";
        }
    }

    public CMultiplayerReward ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new CMultiplayerReward(a_objJSON);
    }

    public static CMultiplayerReward Instance
    {
        get
        {
            // Built on first access with the parameterless constructor; the load methods can
            // replace it through the ref argument.
            if (m_objCMultiplayerReward == null)
            {
                m_objCMultiplayerReward = new CMultiplayerReward();
            }
            return m_objCMultiplayerReward;
        }
    }

    protected override void LoadFromServer()
    {
    }

    public override void LoadDataCallBack(string a_strData)
    {
        base.m_masterType = m_masterType;
        // The base loader parses the server string and builds the instance through the JSON
        // constructor.
        LoadCallBack<CMultiplayerReward>(a_strData, ref m_objCMultiplayerReward, delegate(JSON json) { return ConstructorMethod_JSON(json); });
    }

    public override void LoadData()
    {
        base.m_masterType = m_masterType;
        // The stored version of this master is taken from VersionData and passed with the load.
        base.Load<CMultiplayerReward>(ref m_objCMultiplayerReward, VersionData.Instance.M_iMultiplayerRewardVersion, delegate(JSON json) { return ConstructorMethod_JSON(json); });
    }

    protected override void PostLoadData()
    {
        // Tells the game state machine that this master type has finished loading.
        CGameFSM.Instance.LoadMaster_PostLoad(this.m_masterType);
    }
}
