/*
 * Describes the store's tabs and the items inside them, loads them from a JSON resource and writes
 * them back out. CStoreUIValues owns m_TabList. ReadFromFile loads the StoreTabData text asset and
 * hands the parsed JSON to ReadFromJSONText, which rebuilds m_TabList. WriteToJson serializes
 * m_TabList to the file that same resource comes from. Every scalar is written as a JSON string
 * and read back with TryParse or a string cast, so the key names in both methods must stay
 * identical.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class CTabValues
{
    /// <summary>
    /// Foldout is kept only in memory: WriteToJson does not write it and ReadFromJSONText does not
    /// read it.
    /// </summary>
    public bool Foldout = false;
    public int m_TabOrderNo = 0;
    public string m_Name = "Tab";
    /// <summary>
    /// 0 casts to Disabled, so a new tab stays disabled until its type is set or read from JSON.
    /// </summary>
    public TabType m_Type = 0;

    /// <summary>
    /// Starts as an empty list, so AddTabContentValue and WriteToJson can use it without a null
    /// check. ReadFromJSONText gives each tab a fresh list.
    /// </summary>
    public List<CTabContentValue> m_Contents = new List<CTabContentValue>();

    public enum TabType
    {
        Disabled=0,
        CardPack=1,
        Card=2,
        Inventory=3,
        Gold=4,
        HotDeals=5,
        Silver=6,
        RemoveAds = 7
    }

    public void AddTabContentValue()
    {
        m_Contents.Add(new CTabContentValue());
    }
}

public class CTabContentValue
{
    /// <summary>
    /// Foldout and FlagForRemoval are in-memory only; neither is among the keys the JSON methods
    /// write or read.
    /// </summary>
    public bool Foldout = false;
    public int m_ItemOrderNo = 0;
    public string m_Name = string.Empty;
    public string m_Discription = string.Empty;
    public int m_QuantityYouGet = 0;
    public float m_Price = 0;

    /// <summary>
    /// 0 is Gold, the first member of BuyCurrency.
    /// </summary>
    public BuyCurrency m_Currency = 0;
    public string m_InAppIdAndroid = string.Empty;
    public string m_InAppIdIos = string.Empty;
    public bool FlagForRemoval = false;
    public int m_UnlocksAtLevel = 0;
    public bool m_IsOfferAvailable = false;
    public string m_OfferSticker1Text = string.Empty;
    public string m_OfferSticker2Text = string.Empty;
    public float m_OfferPrice = 0;
    public int m_OfferQuantity = 0;
    /// <summary>
    /// Held as plain text and copied to and from JSON verbatim; nothing here parses it as a time.
    /// </summary>
    public string m_OfferEndTime = "00/00/00,00:00:00";
    public int m_AvailableItems = 0;


    public enum BuyCurrency
    {
        Gold,
        Silver,
        InApp
    }
}
public class CStoreUIValues
{
    public List<CTabValues> m_TabList = new List<CTabValues>();

    public CStoreUIValues()
    {
        
    }

    public void Init()
    {
        // Adds one default tab per pass. The bound is Silver's value, 6, so six tabs are appended
        // to whatever the list already holds.
        for (int i = 0; i < (int)CTabValues.TabType.Silver; i++)
        {
            m_TabList.Add(new CTabValues()); 
        }
    }

	/// <summary>
	/// Loads the text asset at the fixed resource path, parses it with JSON and replaces m_TabList
	/// through ReadFromJSONText. If the asset is absent, an empty string is what gets parsed.
	/// </summary>
	public List<CTabValues> ReadFromFile(string FilePath = "")
    {
        string aFilePath = string.Empty;
        aFilePath = "JSONResources/StoreTabData";

        string StorejsonString = string.Empty;

        // Resources.Load takes the path without its extension. This is the StoreTabData.json that
        // WriteToJson writes under Application.dataPath/Resources.
        TextAsset asset =  Resources.Load(aFilePath) as TextAsset;
        if (asset != null && asset.text != null)
        {
            StorejsonString = asset.text;
            DebugUtils.Log(aFilePath + "  StoreTabDataJson Content -> " + StorejsonString);
        }
        else
        {
            DebugUtils.Log("StoreTabDataJson Missing");
        }

        JSON StoreTabJsons = new JSON(StorejsonString);

        m_TabList = ReadFromJSONText(StoreTabJsons);

        return m_TabList;
    }
	 
    /// <summary>
    /// Builds a new tab list from the "StoreTabs" array and assigns it to m_TabList only after
    /// every tab has parsed. A FormatException is logged and leaves the previous m_TabList in
    /// place. Other exception types are not caught here and reach the caller.
    /// </summary>
    public List<CTabValues> ReadFromJSONText(JSON StoreJson)
    {
        try
        {
            JSON StoreUITab = StoreJson["StoreTabs"];

            List<CTabValues> list = new List<CTabValues>();

            // Each array element becomes one CTabValues, in file order. m_TabOrderNo is read but
            // not used to sort.
            for (int t = 0; t < StoreUITab.Count; t++)
            {
                CTabValues aTab = new CTabValues();

                // TryParse stores 0, or false for bools, when the text is missing or malformed, so
                // a bad number yields a default instead of throwing.
                int.TryParse((string)StoreUITab[t]["m_TabOrderNo"], out aTab.m_TabOrderNo);
                aTab.m_Name = (string)StoreUITab[t]["m_Name"];
                aTab.m_Type = CUtilities.ConvertStringToEnum<CTabValues.TabType>((string)StoreUITab[t]["m_Type"]);

                List<CTabContentValue> m_LastTabContentList = new List<CTabContentValue>();

                // WriteToJson writes a tab with no items as "m_Contents":"". This check skips such
                // a tab, so it ends up with an empty item list instead of being indexed as an
                // array.
                if (StoreUITab[t]["m_Contents"].ToString() != "\"\"")
                {
                    DebugUtils.Log("Content String " + StoreUITab[t]["m_Contents"].ToString());
                    JSON ContentUiJSON = StoreUITab[t]["m_Contents"];
                    DebugUtils.Log("ContentUiJSON " + ContentUiJSON.Count);
                    for (int j = 0; j < ContentUiJSON.Count; j++)
                    {
                        CTabContentValue TempContent = new CTabContentValue();

                        DebugUtils.Log("ContentUiJSON j==> " + j);

                        int.TryParse((string)ContentUiJSON[j]["m_ItemOrderNo"], out TempContent.m_ItemOrderNo);
                        TempContent.m_Name = (string)ContentUiJSON[j]["m_Name"];
                        TempContent.m_Discription = (string)ContentUiJSON[j]["m_Discription"];
                        int.TryParse((string)ContentUiJSON[j]["m_QuantityYouGet"], out TempContent.m_QuantityYouGet);
                        float.TryParse((string)ContentUiJSON[j]["m_Price"], NumberStyles.Float, CultureInfo.InvariantCulture, out TempContent.m_Price);
                        TempContent.m_Currency = CUtilities.ConvertStringToEnum<CTabContentValue.BuyCurrency>((string)ContentUiJSON[j]["m_Currency"]);
                        TempContent.m_InAppIdAndroid = (string)ContentUiJSON[j]["m_InAppIdAndroid"];
                        TempContent.m_InAppIdIos = (string)ContentUiJSON[j]["m_InAppIdIos"];
                        int.TryParse((string)ContentUiJSON[j]["m_UnlocksAtLevel"], out TempContent.m_UnlocksAtLevel);
                        bool.TryParse((string)ContentUiJSON[j]["m_IsOfferAvailable"], out TempContent.m_IsOfferAvailable);
                        TempContent.m_OfferSticker1Text = (string)ContentUiJSON[j]["m_OfferSticker1Text"];
                        TempContent.m_OfferSticker2Text = (string)ContentUiJSON[j]["m_OfferSticker2Text"];
                        float.TryParse((string)ContentUiJSON[j]["m_OfferPrice"], NumberStyles.Float, CultureInfo.InvariantCulture, out TempContent.m_OfferPrice);
                        int.TryParse((string)ContentUiJSON[j]["m_OfferQuantity"], out TempContent.m_OfferQuantity);
                        TempContent.m_OfferEndTime = (string)ContentUiJSON[j]["m_OfferEndTime"];
                        int.TryParse((string)ContentUiJSON[j]["m_AvailableItems"], out TempContent.m_AvailableItems);

                        m_LastTabContentList.Add(TempContent);
                    }
                }

                // Every tab gets a list, empty when the file had no items for it.
                aTab.m_Contents = m_LastTabContentList;


                DebugUtils.Log("m_LastTabContentList ==> " + m_LastTabContentList.Count + "  aTab.m_Contents ==>  " + aTab.m_Contents.Count);
                list.Add(aTab);
            }

            // Assigned only here, so a failed parse never leaves a half-built list in m_TabList.
            m_TabList = list;
            
        }
        catch (FormatException Ex)
        {
            DebugUtils.Log("CStoreUIValues ReadFromJSONText: " + Ex.Message + '\n' + Ex.StackTrace);
        }

        return m_TabList;
    }


    private static string EscapeJsonString(string aValue)
    {
        // Backslashes must be doubled before quotes are escaped. For a"b this order gives a\"b;
        // the reverse order would double the new backslash too and give a\\"b, which closes the
        // string early.
        return aValue.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    /// <summary>
    /// Serializes m_TabList into the same shape ReadFromJSONText expects: a header with fid and
    /// ver, then a "StoreTabs" array of tab objects. The text is written to the resource file,
    /// replacing it if it exists.
    /// </summary>
    public void WriteToJson()
    {

        string StoreUIJsonString = string.Empty;
        string StoreFilePath = string.Empty;
        // Application.dataPath plus /Resources is where ReadFromFile's Resources.Load path
        // resolves.
        StoreFilePath = Application.dataPath + "/Resources/JSONResources/StoreTabData.json";

        Dictionary<string, string> aDict = new Dictionary<string, string>();
        Dictionary<string, string> TabContentsDict = new Dictionary<string, string>();

        // The JSON is built by hand; item values have quotes and backslashes escaped.
        StoreUIJsonString += "{\"fid\": \"storeTabData-" + StorageManager.NewVersion + "\"," +
                        "\"ver\": \"2\"," +
                        "\"StoreTabs\":["
                        ;

        // With a null or empty list, the output is just the header followed by an empty StoreTabs
        // array.
        if (m_TabList != null && m_TabList.Count > 0)
        {
            int j = 0;
            foreach (CTabValues aTabData in m_TabList)
            {
                StoreUIJsonString += "{";
                Dictionary<string, string> aTabDict = new Dictionary<string, string>();
                aTabDict.Add("m_TabOrderNo", aTabData.m_TabOrderNo.ToString());
                aTabDict.Add("m_Name", aTabData.m_Name.ToString());
                aTabDict.Add("m_Type", aTabData.m_Type.ToString());
                string m_ContentsData = string.Empty;

                Dictionary<string, string> TabContentsJsonString = new Dictionary<string, string>();

                int i = 0;
                // The bracket opens only when there are items; the last item closes it. An empty
                // list leaves m_ContentsData empty, which is the case that is later written as "".
                if (aTabData.m_Contents.Count > 0)
                    m_ContentsData = "[";

                foreach (CTabContentValue aTabContentData in aTabData.m_Contents)
                {
                    TabContentsJsonString.Clear();
                    TabContentsJsonString.Add("m_ItemOrderNo", aTabContentData.m_ItemOrderNo.ToString());
                    TabContentsJsonString.Add("m_Name", aTabContentData.m_Name.ToString());
                    TabContentsJsonString.Add("m_Discription", aTabContentData.m_Discription.ToString());
                    TabContentsJsonString.Add("m_QuantityYouGet", aTabContentData.m_QuantityYouGet.ToString());
                    // Floats use the invariant culture, so the decimal separator is always a dot
                    // and is read back by float.TryParse under that same culture.
                    TabContentsJsonString.Add("m_Price", aTabContentData.m_Price.ToString(CultureInfo.InvariantCulture));
                    TabContentsJsonString.Add("m_Currency", aTabContentData.m_Currency.ToString());
                    TabContentsJsonString.Add("m_InAppIdAndroid", aTabContentData.m_InAppIdAndroid.ToString());
                    TabContentsJsonString.Add("m_InAppIdIos", aTabContentData.m_InAppIdIos.ToString());
                    TabContentsJsonString.Add("m_UnlocksAtLevel", aTabContentData.m_UnlocksAtLevel.ToString());
                    TabContentsJsonString.Add("m_IsOfferAvailable", aTabContentData.m_IsOfferAvailable.ToString());
                    TabContentsJsonString.Add("m_OfferSticker1Text", aTabContentData.m_OfferSticker1Text.ToString());
                    TabContentsJsonString.Add("m_OfferSticker2Text", aTabContentData.m_OfferSticker2Text.ToString());
                    TabContentsJsonString.Add("m_OfferPrice", aTabContentData.m_OfferPrice.ToString(CultureInfo.InvariantCulture));
                    TabContentsJsonString.Add("m_OfferQuantity", aTabContentData.m_OfferQuantity.ToString());
                    TabContentsJsonString.Add("m_OfferEndTime", aTabContentData.m_OfferEndTime.ToString());
                    TabContentsJsonString.Add("m_AvailableItems", aTabContentData.m_AvailableItems.ToString());

                    m_ContentsData += "{";
                    int withinJsonCount = 0;
                    foreach (KeyValuePair<string, string> aDictkey in TabContentsJsonString)
                    {
                        // Keys are fixed literals; only the values go through EscapeJsonString.
                        m_ContentsData += "\"" + aDictkey.Key + "\":" + "\"" + EscapeJsonString(aDictkey.Value) + "\"";
                        // A comma follows every pair except the last. With the 16 item keys, that
                        // is 15 commas.
                        if (withinJsonCount < TabContentsJsonString.Count - 1)
                        {
                            m_ContentsData += ",";
                        }
                        withinJsonCount++;
                    }
                    m_ContentsData += "}";

                    // The comma goes between items, and the last item appends the closing bracket
                    // instead. Three items give [{..},{..},{..}].
                    if (i < aTabData.m_Contents.Count - 1)
                    {
                        m_ContentsData += ",";
                    }
                    else
                        m_ContentsData += "]";
                    i++;
                }



                aTabDict.Add("m_Contents", m_ContentsData);


                int k = 0;
                foreach (KeyValuePair<string, string> aDictkey in aTabDict)
                {
                    // m_Contents is written raw as an array when it has items and quoted
                    // otherwise. This is the pairing the reader's empty-string check relies on.
                    // The other three tab keys are always quoted and are not passed through
                    // EscapeJsonString.
                    if (aDictkey.Key != "m_Contents" || (aDictkey.Key == "m_Contents" && string.IsNullOrEmpty(m_ContentsData)))
                        StoreUIJsonString += "\"" + aDictkey.Key + "\":" + "\"" + aDictkey.Value + "\"";
                    else
                        StoreUIJsonString += "\"" + aDictkey.Key + "\":" + aDictkey.Value;

                    // With the 4 tab keys, commas follow the first three.
                    if (k < aTabDict.Count - 1)
                    {
                        StoreUIJsonString += ",";
                    }
                    k++;
                }
                StoreUIJsonString += "}";

                // Separates tab objects inside the StoreTabs array.
                if (j < m_TabList.Count - 1)
                {
                    StoreUIJsonString += ",";
                }
                j++;
            }
          
        }
        StoreUIJsonString += "]}";
        DebugUtils.Log("STORE UI JSON ==> " + StoreUIJsonString);
        // An existing file is overwritten whole. Otherwise the file is created first and then
        // written.
        if (File.Exists(StoreFilePath))
        {
            string Contents = File.ReadAllText(StoreFilePath);
            File.WriteAllText(StoreFilePath, StoreUIJsonString);
        }
        else
        {
            using (FileStream fs = File.Create(StoreFilePath))
            { 
                fs.Close();
                File.WriteAllText(StoreFilePath, StoreUIJsonString);
            }
        }
    }
}
