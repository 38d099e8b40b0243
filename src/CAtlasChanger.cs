/*
 * Swaps UI atlases at runtime. SwitchAtlas walks m_lstOfAtlasObject in order and loads each
 * entry's atlas prefab from Resources, under the HD or SD folder chosen by m_bUseHDData. It then
 * points that entry's referenced UIAtlas at the loaded atlas through its replacement field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CAtlasChanger : MBSingleton<CAtlasChanger>
{
	public UIAtlas m_A1_Ref;
	public UIAtlas m_A3_Ref;
	public UIAtlas m_ABat_Ref;
	public UIAtlas m_ABowl_Ref;
	public UIAtlas m_ACommon_Ref;
	public UIAtlas m_ACross_Ref;

	string path = "Atlas/";
	string m_A1_SD = "Atlas_1_SD";
	string m_A3_SD = "Atlas_3_StoreAndTeamManagement_SD";
	string m_ABat_SD = "Atlas_BattingsControlers_InGame_SD";
	string m_ABowl_SD = "Atlas_BowlingControles_InGame_SD";
	string m_ACommon_SD = "Atlas_Common_InGame_SD";
	string m_ACross_SD = "Atlas_CrossPromotion_SD";

	string m_A1_HD = "Atlas_1_HD";
	string m_A3_HD = "Atlas_3_StoreAndTeamManagement_HD";
	string m_ABat_HD = "Atlas_BattingsControlers_InGame_HD";
	string m_ABowl_HD = "Atlas_BowlingControles_InGame_HD";
	string m_ACommon_HD = "Atlas_Common_InGame_HD";
	string m_ACross_HD = "Atlas_CrossPromotion_HD";
	bool m_LoadHd = false;

	public bool m_bUseHDData = true;

	public string m_PathFOrHD = "Atlas_HD/";
	public string m_PathFOrSD = "Atlas_SD/";

	ResourceRequest rr;
	GameObject go;
	
	public List<CAtlasChangerObject> m_lstOfAtlasObject;

	public IEnumerator SwitchAtlas()
	{
		string strRatio = CGameSettings.GetAspectRatio (Screen.width, Screen.height);

		m_LoadHd = true;
		foreach(CAtlasChangerObject obj in m_lstOfAtlasObject)
		{
			if(m_bUseHDData)
			{
				// Yielding on the nested coroutine makes each load finish before the next one
				// starts, so atlases switch one at a time.
				yield return StartCoroutine(obj.SwitchAtlas(m_PathFOrHD));
				continue;
			}

			yield return StartCoroutine(obj.SwitchAtlas(m_PathFOrSD));
		}
	}
}

[System.Serializable]
public class CAtlasChangerObject
{
	public string m_strAtlasName = string.Empty;
	public UIAtlas m_Atlas_Ref;
	ResourceRequest rr;
	public GameObject go;

	public IEnumerator SwitchAtlas(string a_path)
	{
		// The path is the folder prefix plus the atlas name, for example Atlas_HD/ followed by the
		// entry name. A missing asset leaves go null, and the GetComponent call below then throws.
		rr = Resources.LoadAsync(a_path + string.Empty + m_strAtlasName, typeof(GameObject));
		yield return rr;
		go = (GameObject)rr.asset;
		m_Atlas_Ref.replacement = go.GetComponent<UIAtlas>();
	}

}
