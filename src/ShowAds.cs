/*
 * Holds ad placement settings per match type. The JSON constructor keeps only the ads whose
 * match_type appears in show_ads_only_in and stores their batting and bowling over numbers as int
 * arrays in ShowAdsDetails. A static Instance, which its setter can also replace, creates an empty
 * ShowAdsData on first use, and LoadData and LoadDataCallBack hand ConstructorMethod_JSON to the
 * inherited loaders. IsDataFromServer allows server loads only for logged-in users and at most
 * once per 24 hours, using a timestamp kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShowAdsData : MasterBase
{
    #region Overriden Variables
    protected override string ResourceName { get { return "ShowAds"; } }
    /// <summary>
    /// This field hides the base class field of the same name, which is why LoadData and
    /// LoadDataCallBack copy it into base.m_masterType first.
    /// </summary>
    protected EMasterType m_masterType = EMasterType.ShowAds;
    #endregion

    #region MemberVariables
    private List<ShowAdsDetails> m_AdsDetails;
    #endregion

    #region Properties

    public List<ShowAdsDetails> AdsDetails
    {
        get { return m_AdsDetails; }
    }

    #endregion

    //Constructors
    public ShowAdsData()
    {
        m_masterType = EMasterType.ShowAds;
        m_iVersion = -1;
        DebugUtils.Log("m_objPromotionData.m_iVersion: " + Version +
                "NEW instance", DebugUtils.DebugPriority.INFO);
    }

    public ShowAdsData(JSON a_objJSON)
    {
        m_masterType = EMasterType.ShowAds;
        m_iVersion = -1;
        try
        {
            JSON json_show_ads_only_in = a_objJSON["show_ads_only_in"];
            List<string> showAdsOnlyIn = new List<string>();

            for (int i = 0; i < json_show_ads_only_in.Count; i++)
            {
                showAdsOnlyIn.Add((string)json_show_ads_only_in[i]);
            }

            JSON allAds = a_objJSON["ads"];

            m_AdsDetails = new List<ShowAdsDetails>();

            for (int i = 0; i < allAds.Count; i++)
            {
                // For example, with show_ads_only_in set to ["A"], an ad with match_type "A" is
                // kept and one with "B" is skipped.
                if (showAdsOnlyIn.Contains((string)allAds[i]["match_type"]))
                {
                    ShowAdsDetails ads = new ShowAdsDetails();

                    ads.matchType = (string)allAds[i]["match_type"];

                    ads.battingOver = new int[allAds[i]["show_ads_batting"].Count];
                    for (int j = 0; j < ads.battingOver.Length; j++)
                    {
                        // Values arrive as strings, and int.Parse throws on a bad one; the catch
                        // below logs it, and only the ads added before that point are kept.
                        ads.battingOver[j] = int.Parse((string)allAds[i]["show_ads_batting"][j]);
                    }

                    ads.bowlingOver = new int[allAds[i]["show_ads_bowling"].Count];
                    for (int j = 0; j < ads.bowlingOver.Length; j++)
                    {
                        ads.bowlingOver[j] = int.Parse((string)allAds[i]["show_ads_bowling"][j]);
                    }

                    m_AdsDetails.Add(ads);
                }

            }

            Debug.Log(m_AdsDetails.Count);
        }
        catch (Exception e)
        {
            // If the failure comes before m_AdsDetails is assigned, the field stays null.
            Debug.Log(e.Message);
        }
    }

    public ShowAdsData ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new ShowAdsData(a_objJSON);
    }

    //Static members that needs to be 
    [NonSerialized]
    private static ShowAdsData m_objShowAds;
    public static ShowAdsData Instance
    {
        get
        {
            if (m_objShowAds == null)
            {
                m_objShowAds = new ShowAdsData();
            }
            return m_objShowAds;
        }
        set
        {
            m_objShowAds = value;
        }
    }

    protected override void LoadFromServer()
    {
        StorageManager.Instance.LoadDataFromConfig(NetworkCall.LoadShowAds, StorageManager.KEY_SHOWADS_VERSION);
    }

    public override void LoadData()
    {
        base.m_masterType = m_masterType;
        Load<ShowAdsData>(ref m_objShowAds, VersionData.Instance.ShowAdsVersion, ConstructorMethod_JSON);
    }

    public override void LoadDataCallBack(string a_strData)
    {
        base.m_masterType = m_masterType;
        LoadCallBack<ShowAdsData>(a_strData, ref m_objShowAds, ConstructorMethod_JSON);
    }

    protected override void PostLoadData()
    {
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }

    /// <summary>
    /// Each true result stores the current UTC time, so only the first call in a 24-hour window
    /// returns true. For example, a stored time 30 hours ago gives true and resets the time, while
    /// one 5 hours ago gives false.
    /// </summary>
    public bool IsDataFromServer()
    {
        if (!UserManager.Instance.IsLoggedin)
            return false;
        DateTime currentTime = DateTime.Now.ToUniversalTime();
        DateTime lastLoadTime;
        // A missing or unparsable timestamp counts as never loaded.
        if (!DateTime.TryParse((PlayerPrefs.GetString("AdsLoad")), out lastLoadTime))
        {
            PlayerPrefs.SetString("AdsLoad", DateTime.Now.ToUniversalTime().ToString());
            return true;
        }
        double time = (currentTime - lastLoadTime).TotalHours;

        if (time > 24)
        {
            PlayerPrefs.SetString("AdsLoad", DateTime.Now.ToUniversalTime().ToString());
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Returns the first entry whose matchType is equal, or null. m_AdsDetails must be set, which
    /// only the JSON constructor does, because the foreach throws on null.
    /// </summary>
    public ShowAdsDetails GetAdsDetails(string matchType)
    {
        foreach (ShowAdsDetails details in m_AdsDetails)
        {
            if (details.matchType == matchType)
            {
                return details;
            }
        }
        Debug.Log("Ads details not found...");
        return null;
    }
}
[Serializable]
public class ShowAdsDetails
{
    #region members
    public string matchType;
    public int[] battingOver;
    public int[] bowlingOver;
    #endregion
}
