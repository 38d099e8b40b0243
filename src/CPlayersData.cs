/*
 * Loads the player list from an XML text asset in Resources into CPlayersData, whose players
 * element holds the player entries.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

[XmlRoot("playersdata")]
public class CPlayersData
{
    [XmlArray("players")]
    [XmlArrayItem("player")]
    public CPlayer[] Players;

    public CPlayersData()
    {

    }

    public static CPlayersData Load(string a_fileName)
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(CPlayersData));
            TextAsset myTextAsset = (TextAsset)Resources.Load(a_fileName, typeof(TextAsset));
            if (myTextAsset != null)
            {
                DebugUtils.Log(" XML LOADED FROM RESOURCES******");
            }
            // A missing asset leaves myTextAsset null, so reading its text throws and the catch
            // returns null; callers must handle a null result, as they must for malformed XML.
            using (StringReader reader = new StringReader(myTextAsset.text)) // If file was created in text editor
            {
                return serializer.Deserialize(reader) as CPlayersData;
            }
        }
        catch (Exception ex)
        {
            DebugUtils.Log("Exception: " + ex.Message);
            return null;
        }
    }
}
