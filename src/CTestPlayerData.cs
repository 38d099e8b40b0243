/*
 * On Start, loads the players XML from Resources, logs each player's name, then serializes the
 * data again and writes it to SaveData.xml.
 */
using UnityEngine;

public class CTestPlayerData : MonoBehaviour
{
    CPlayersData _playerData;

    void Start()
    {
        string fileName = "ResourceData/playersdata";
        // Load xml
        _playerData = CPlayersData.Load(fileName);

        // read all players
        foreach (var player in _playerData.Players)
        {
            DebugUtils.Log("name: " + player.name);
        }

        string _serializedDeck = CUtilities.SerializeObject(_playerData,"CPlayersData");

        CUtilities.CreateXML("SaveData.xml", _serializedDeck);
    }

    void Update()
    {
    
    }
}
