/*
 * Loads the list of players who have challenged the current user and tells the multiplayer page
 * when it is ready. When the user is logged in, LoadData queries storage by userID using the
 * user's name; otherwise it goes straight to the page callback. LoadDataCall takes the returned
 * storage documents, replaces the static shared instance with one built from them, and then
 * notifies the page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using com.shephertz.app42.paas.sdk.csharp.storage;

public class CMultiplayerChallengersList : MasterBase
{
    /// <summary>
    /// Null for instances built by the default or JSON constructors; only the document constructor
    /// creates it.
    /// </summary>
    public List<CChallengersInfo> m_ListOfStrips;
    
    [System.NonSerialized]
    private static CMultiplayerChallengersList  m_objCChallangersList = null;

    protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.challengersList;

    public CMultiplayerChallengersList()
    {
        m_masterType = MasterBase.EMasterType.challengersList;
        m_iVersion = -1;
    }

    /// <summary>
    /// Ignores the JSON and leaves the list null.
    /// </summary>
    public CMultiplayerChallengersList(JSON a_objJSON)
    {
        m_masterType = MasterBase.EMasterType.challengersList;
    }

    public CMultiplayerChallengersList(IList<Storage.JSONDocument> jsonDocList)
    {
        // m_ListOfStrips has no initializer, so a new list is created for each instance built this
        // way.
        if (m_ListOfStrips == null)
        {
            m_ListOfStrips = new List<CChallengersInfo>();
        }
        m_masterType = MasterBase.EMasterType.challengersList;
        m_ListOfStrips.Clear();
        for (int index = 0; index < jsonDocList.Count; index++)
        {
            Storage.JSONDocument jsonDoc = jsonDocList[index];
            JSON a_objJSON = new JSON(jsonDoc.GetJsonDoc());
            CChallengersInfo challengersInfoObj = new CChallengersInfo();
            challengersInfoObj.M_OpponentID = (string)a_objJSON["challangersID"];
            // Scores are stored as strings and parsed with int.Parse. A bad value throws out of
            // the constructor, so LoadDataCall neither replaces the shared instance nor notifies
            // the page.
            challengersInfoObj.M_PointsDeducted = int.Parse((string)a_objJSON["deductedScore"]);
            challengersInfoObj.M_scoredPoint = int.Parse((string)a_objJSON["score"]);
            m_ListOfStrips.Add(challengersInfoObj);
        }
    }

    public List<CChallengersInfo> M_ListOfStrips
    {
        get { return m_ListOfStrips; }
    }

    protected override string ResourceName
    {
        get { return "challengersList"; }
    }

    public static CMultiplayerChallengersList Instance
    {
        get
        {
            if (m_objCChallangersList == null)
            {
                m_objCChallangersList = new CMultiplayerChallengersList();
            }
            return m_objCChallangersList;
        }
    }

    protected override void LoadFromServer()
    {

        Singleton<StorageManager>.Instance.LoadChallengersData(NetworkCall.LoadChallengersData, "userID", Singleton<UserManager>.Instance.UserName);
    }

    public CMultiplayerChallengersList ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new CMultiplayerChallengersList(a_objJSON);
    }

    public override void LoadDataCallBack(String a_strData)
    {

    }

    public void LoadDataCall(IList<Storage.JSONDocument> jsonDocList)
    {
 
        // Assigning the static field makes Instance return this new list from now on.
        m_objCChallangersList = new CMultiplayerChallengersList(jsonDocList);
        LoadChallangresList();

    }

    public override void LoadData()
    {
        if (Singleton<UserManager>.Instance.IsLoggedin)
        {
            LoadFromServer();
        }
        else
        {
            LoadChallangresList();
        }
    }

    public void LoadChallangresList()
    {
        CMultiplayerPage.Instance.LoadChallangersDataSuccessfully();
    }
    public void LoadNextDataOnNoUserFound()
    {
        LoadChallangresList();
    }
    protected override void PostLoadData()
    {
   
    }
}
