/*
 * Hands this object's UIRoot and its first child UICamera to the game state machine when one
 * exists.
 */
using UnityEngine;
using System.Linq;

public class CUIRoot : MonoBehaviour 
{
	void Awake()
	{
		if(CGameFSM.Instance != null)
		{
			CGameFSM.Instance.UIRoot = GetComponent<UIRoot>();
			CGameFSM.Instance.UICamera = GetComponentsInChildren<UICamera>().ToList().FirstOrDefault();
		}		
	}
}
