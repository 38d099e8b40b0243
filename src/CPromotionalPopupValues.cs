/*
 * Holds the promotional settings: an update-info popup, silver reward points and a list of
 * promotion campaigns. ReadFromFile loads a JSON text file and hands it to ReadFromJSONText, which
 * overwrites the popup and reward fields and rebuilds the campaign list. GetCampaign then picks
 * the first enabled campaign that matches a player's region and spending. The second constructor
 * builds a copy, making new popup, reward and campaign objects from the source's.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

public class CPromotionalPopupValues:ScriptableObject
{
    public UpdateInfoPopup m_updateInfoPopup;
    public GetSilverRewardPoints aGetSilverRewardPoints;
    public List<PromoCampaign> m_lstCampaigns;
    public CPromotionalPopupValues()
    {
        m_updateInfoPopup = new UpdateInfoPopup();
        aGetSilverRewardPoints = new GetSilverRewardPoints();
        // The field has no initializer, so the list is always created here.
        if(m_lstCampaigns==null)
            m_lstCampaigns = new List<PromoCampaign>();        
    }
    public CPromotionalPopupValues(CPromotionalPopupValues val)
    {
        m_updateInfoPopup = new UpdateInfoPopup(val.m_updateInfoPopup);
        aGetSilverRewardPoints = new GetSilverRewardPoints(val.aGetSilverRewardPoints);
        if(m_lstCampaigns==null)
            m_lstCampaigns = new List<PromoCampaign>();
        // val.m_lstCampaigns must be non-null; each campaign is copied through its own copy
        // constructor.
        foreach (var camp in val.m_lstCampaigns)
        {
            m_lstCampaigns.Add(new PromoCampaign(camp));
        }
    }

    /// <summary>
    /// List order decides ties: the first enabled campaign whose region rule and spending range
    /// both match is returned, and null is returned if none match.
    /// </summary>
    public PromoCampaign GetCampaign(PromoCampaign.Regions myRegion, float mySpending)
    {
        foreach (PromoCampaign campaign in m_lstCampaigns)
        {
            if (campaign.m_isenabled)
            {
                if (campaign.m_conditionRegion == PromoCampaign.RegionCondition.ALL)
                {
                    // The spending bounds are exclusive: with min 0 and max 100, spending 50
                    // matches but 0 and 100 do not. A region condition other than the three
                    // handled values never matches.
                    if (campaign.m_minSpending < mySpending && mySpending < campaign.m_maxSpending)
                        return campaign;
                }
                else if (campaign.m_conditionRegion == PromoCampaign.RegionCondition.OnlyThese)
                {
                    if (campaign.m_regions.Contains(myRegion) && (campaign.m_minSpending < mySpending && mySpending < campaign.m_maxSpending))
                        return campaign; 
                }
                else if (campaign.m_conditionRegion == PromoCampaign.RegionCondition.AllButThese)
                {
                    if (!campaign.m_regions.Contains(myRegion) && (campaign.m_minSpending < mySpending && mySpending < campaign.m_maxSpending))
                        return campaign;
                }
            }
        }
        return null;
    }

    public void ReadFromFile(string FilePath)
    {
        string FileName = string.Empty;
        
        FileName = Application.dataPath + "/Resources/Data/PromotionData";
        string FileContent = string.Empty;
        if (File.Exists(FileName))
        {
            FileContent = File.ReadAllText(FileName);
            DebugUtils.Log("PromoCampaignJson Content -> "+ FileContent,3,DebugCategory.ALL);
        }
        else
        {
           // A missing file is only logged; the empty content is still passed on to the parser.
           DebugUtils.Log("PromoCampaignJson Missing",3,DebugCategory.ALL);
        }
        ReadFromJSONText((JSON)FileContent);
    }
    public void ReadFromJSONText(JSON FileJSON)
    {
        try
        {
            JSON UpdatedInfoPopup = FileJSON["UpdatedInfoPopup"];
            JSON PromotionalCampaigns = FileJSON["PromotionalCampaigns"];
            JSON GetSilverRewardPoints = FileJSON["GetSilverRewardPoints"];
            // Every entry writes the same popup fields, so with several entries the last one wins;
            // an m_isenabled value that does not parse leaves the flag false.
            for (int i = 0; i < UpdatedInfoPopup.Count; i++)
            {
                Boolean.TryParse((string)UpdatedInfoPopup[i]["m_isenabled"], out m_updateInfoPopup.m_isenabled);
                m_updateInfoPopup.m_description = (string) UpdatedInfoPopup[i]["m_description"];
                m_updateInfoPopup.m_header = (string) UpdatedInfoPopup[i]["m_header"];
                m_updateInfoPopup.m_imageURL = (string) UpdatedInfoPopup[i]["m_imageURL"];
                m_updateInfoPopup.m_version = (string) UpdatedInfoPopup[i]["m_version"];                
            }
             // The reward fields are overwritten the same way, so the last entry wins; the inner
             // loop only logs each key and value.
             for (int i = 0; i < GetSilverRewardPoints.Count; i++)
            {
                aGetSilverRewardPoints.m_Currency = (string) GetSilverRewardPoints[i]["m_Currency"];
                aGetSilverRewardPoints.m_TimeSpan = (string) GetSilverRewardPoints[i]["m_TimeSpan"];
                for (int j=0; j < GetSilverRewardPoints[i].CountofObjectArray; j++)
                {
                    DebugUtils.Log("Key : "+ GetSilverRewardPoints[i].GetJsonObjectAtIndex(j).Key+" Value : "+(string)GetSilverRewardPoints[i].GetJsonObjectAtIndex(j).Value,0,DebugCategory.ALL);
                }
                DebugUtils.Log("*********************** " + aGetSilverRewardPoints.m_Currency + " : " + aGetSilverRewardPoints.m_TimeSpan + "********************", 0, DebugCategory.ALL);
            }

            // The list is cleared before parsing, so a failure partway through leaves only the
            // campaigns added before it.
            m_lstCampaigns.Clear();
            for (int i = 0; i < PromotionalCampaigns.Count; i++)
            {
                PromoCampaign PromoCampaignContent = new PromoCampaign();
                PromoCampaignContent.m_header = (string) PromotionalCampaigns[i]["m_header"];
                // The TryParse calls leave 0, 0.0 or false in any field whose text does not parse,
                // without raising an error.
                Int32.TryParse((string) PromotionalCampaigns[i]["m_availableItems"], out PromoCampaignContent.m_availableItems);
                PromoCampaignContent.m_buttonActionForStore = CUtilities.ConvertStringToEnum<PromoCampaign.StoreLink>((string) PromotionalCampaigns[i]["m_buttonActionForStore"]);
                PromoCampaignContent.m_WhichStoreElement = CUtilities.ConvertStringToEnum<PromoCampaign.StoreElement>((string) PromotionalCampaigns[i]["m_WhichStoreElement"]);
                PromoCampaignContent.m_buttonActionForWeb = (string) PromotionalCampaigns[i]["m_buttonActionForWeb"];
                PromoCampaignContent.m_buttonText = (string) PromotionalCampaigns[i]["m_buttonText"];
                PromoCampaignContent.m_conditionRegion = CUtilities.ConvertStringToEnum<PromoCampaign.RegionCondition>((string) PromotionalCampaigns[i]["m_conditionRegion"]);
                PromoCampaignContent.m_description = (string) PromotionalCampaigns[i]["m_description"];
                Single.TryParse((string) PromotionalCampaigns[i]["m_discount"], out PromoCampaignContent.m_discount);
                PromoCampaignContent.m_endTime = (string) PromotionalCampaigns[i]["m_endTime"];
                Boolean.TryParse((string) PromotionalCampaigns[i]["m_isenabled"], out PromoCampaignContent.m_isenabled);
                Single.TryParse((string) PromotionalCampaigns[i]["m_maxSpending"], out PromoCampaignContent.m_maxSpending);
                Single.TryParse((string) PromotionalCampaigns[i]["m_minSpending"], out PromoCampaignContent.m_minSpending);
                // Unlike the fields around it, this uses Int32.Parse, so bad text throws
                // FormatException and ends the whole read; a null string throws
                // ArgumentNullException, which the catch below does not handle.
                PromoCampaignContent.m_remainingItems = System.Int32.Parse((string) PromotionalCampaigns[i]["m_remainingItems"]);
                PromoCampaignContent.m_startTime = (string) PromotionalCampaigns[i]["m_startTime"];
                PromoCampaignContent.m_mainMenuStoreStickerText = (string)PromotionalCampaigns[i]["m_mainMenuStoreStickerText"];
                PromoCampaignContent.m_inStoreStickerHeaderText = (string)PromotionalCampaigns[i]["m_inStoreStickerHeaderText"];
                PromoCampaignContent.m_inStoreSticketDescriptionText = (string)PromotionalCampaigns[i]["m_inStoreSticketDescriptionText"];
                // Only the first slot of m_imageURLs is written, so the array must already have at
                // least one element.
                PromoCampaignContent.m_imageURLs[0] = (string)PromotionalCampaigns[i]["m_imageURLs"];
                string regions = (string) PromotionalCampaigns[i]["m_regions"];
                // Regions are comma-separated: "A,B" adds two entries, each converted to the
                // Regions enum and appended to the campaign's list.
                string[] regionSplit = regions.Split(',');
                for (int j = 0; j < regionSplit.Length; j++)
                {
                    PromoCampaignContent.m_regions.Add(CUtilities.ConvertStringToEnum<PromoCampaign.Regions>(regionSplit[j]));
                }
                // The campaign is added before its last two fields are read, so if bool.Parse
                // fails on m_featuredItem, this campaign stays in the list without those fields
                // set by this read.
                m_lstCampaigns.Add(PromoCampaignContent);
                PromoCampaignContent.m_featuredItem = bool.Parse((string)PromotionalCampaigns[i]["m_featuredItem"]);
                PromoCampaignContent.m_WhichOfferType=CUtilities.ConvertStringToEnum<PromoCampaign.OfferType>((string)PromotionalCampaigns[i]["m_WhichOfferType"]);
            }
        }
        catch (FormatException exception)
        {
            // Only FormatException is caught here; any other exception leaves this method.
            DebugUtils.Log("CPromotionalPopupValues ReadFromJSONText: "+exception.Message+"\n"+exception.StackTrace,0,DebugCategory.ALL);
        }
    }
}
