/*
 * Holds one skinned mesh renderer of a player and changes its look by name. MakeBodyPart fetches a
 * character object from AssetBundleManager and reads its CCustomizeBodyPart tier list. It hands
 * the chosen part to changeParts, which assigns the part's mesh and a new material built from the
 * part's shader and textures.
 */
using UnityEngine;

[System.Serializable]
public class CSkinMeshModel {

	public SkinnedMeshRenderer m_ModelSkinMeshRenderer;
	public Mesh m_Mesh;
	public Material m_Material;
	public Texture2D m_Texture;

    public CSkinMeshModel()
    {
    }

	/// <summary>
	/// Each call creates a new Material on the named shader; only the textures the part supplies
	/// are set, so unset slots keep the shader's defaults.
	/// </summary>
	private void changeParts(CCustomizePart a_Part)
	{
        if (a_Part != null)
        {
            m_ModelSkinMeshRenderer.sharedMesh = a_Part.m_Mesh;

            DebugUtils.Assert(a_Part.m_ShaderName != null, string.Format("Could not find material on the part: {0}", a_Part.ToString()));
            Shader l_Shader = Shader.Find(a_Part.m_ShaderName);
            DebugUtils.Assert(l_Shader != null, string.Format("Could not find Shader {0} on the part: {1}", a_Part.m_ShaderName, a_Part.ToString()));


            Material l_Mat = new Material(l_Shader);
            if (a_Part.m_Texture != null)
                l_Mat.SetTexture("_MainTex", a_Part.m_Texture);

            m_ModelSkinMeshRenderer.sharedMaterial = l_Mat;

            if (a_Part.m_NormalMapTexture != null)
                l_Mat.SetTexture("_BumpMap", a_Part.m_NormalMapTexture);

            if (a_Part.m_MatcapTexture != null)
                l_Mat.SetTexture("_MatCap", a_Part.m_MatcapTexture);

        }

	}

	public void MakeBodyPart(string a_strResourceName,CIGModelPlayer.EPlayerTier a_tierType)
	{
		GameObject l_Obj = (GameObject) Singleton<AssetBundleManager>.Instance.GetCharacter(a_strResourceName);
        
		CCustomizeBodyPart l_BodyPart = null;
        if ( l_Obj!=null)
        {
			l_BodyPart = l_Obj.GetComponent<CCustomizeBodyPart>();
        
			if(l_BodyPart != null && l_BodyPart.m_lstOfTier != null)
			{
				// A single entry is used whatever tier was asked for. Otherwise each entry of the
				// matching tier is applied in turn, so the last match wins, and no match leaves
				// the renderer unchanged.
				if(l_BodyPart.m_lstOfTier.Count == 1)
				{
					changeParts(l_BodyPart.m_lstOfTier[0]);
				}
				else
				{
					foreach(CCustomizePart l_Part in l_BodyPart.m_lstOfTier)
					{
						if(l_Part != null && l_Part.m_PlayerTier == a_tierType)
						{
							changeParts(l_Part);
						}
					}
				}
			}
		}
        
	}

	public enum EPlayerBodyPart
    {
        Bat,
		Bread,
        Body,
        Gloves,
        Hair,
        Head,
        Helmet,
        Logo,
        Pad,
        Progression,
        Shoes,
    }
}
