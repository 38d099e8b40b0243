/*
 * A MonoBehaviour whose constructor and two deck methods have empty bodies.
 */
using UnityEngine;

public class CCardDeckManagement : MonoBehaviour {

    public CCardDeckManagement()
    {
    }

    public void ShowAllDecks()
    {
    }

    public void ShowPerticularDeckPlayer(int a_Id)
    {
    }
}
