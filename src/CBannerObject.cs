using UnityEngine;

/// <summary>
/// One banner of a CBanners list: the texture and the name it is looked up by.
/// </summary>
[System.Serializable]
public class CBannerObject
{
	public string m_strTextureName;
	public Texture m_Texture;
}
