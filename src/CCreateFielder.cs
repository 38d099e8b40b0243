/*
 * Unity component that holds a fielder GameObject and a CFielderSetting asset reference.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CCreateFielder : MonoBehaviour  {

    public GameObject m_Fielder;

	public CFielderSetting m_AssetFile;


}
