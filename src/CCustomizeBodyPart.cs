/*
 * Describes body-part customization assets by player tier. Each CCustomizePart entry pairs a tier
 * with the mesh, textures and shader name to use for it. CCustomizeBodyPart carries a list of
 * these entries. Its subclasses add no members and serve only as distinct component types for each
 * body part, so lookups by type can find a specific part.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LORROTEC;
using JsonFx.Json;

[Serializable]
public class CCustomizePart
{
    public CIGModelPlayer.EPlayerTier m_PlayerTier;
    public Mesh m_Mesh;
    public Texture m_Texture;
    public Texture m_NormalMapTexture;
    public Texture m_MatcapTexture;
    public string m_ShaderName;
}

public class CCustomizeBodyPart : CObjectBehaviour
{
    public List<CCustomizePart> m_lstOfTier;
}
public class CCustomizeBat : CCustomizeBodyPart
{
}

public class CCustomizeBeard : CCustomizeBodyPart
{
 }

public class CCustomizeBody : CCustomizeBodyPart
{
}

public class CCustomizeCap : CCustomizeBodyPart
{
}

public class CCustomizeGloves : CCustomizeBodyPart
{
}

public class CCustomizeGoggles : CCustomizeBodyPart
{
} 

public class CCustomizeHair : CCustomizeBodyPart
{
}

public class CCustomizeHead : CCustomizeBodyPart
{
}

public class CCustomizeHelmet : CCustomizeBodyPart
{
}

public class CCustomizeLogo : CCustomizeBodyPart
{
}

public class CCustomizePad : CCustomizeBodyPart
{
}

 public class CCustomizeProgression : CCustomizeBodyPart
{
}

public class CCustomizeShoes : CCustomizeBodyPart
{
}
