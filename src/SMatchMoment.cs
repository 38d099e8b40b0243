/*
 * Holds one match moment for display: its type, position, size, image, tooltip text and highlight
 * scales, with extra fields for placing its tooltip.
 */
using UnityEngine;


// STRUCT
public struct SMatchMoment
{
	// tempory variables to help fash tooltip position calculations
	public float MBtm;
	public float MTop;
	public int SMID;
	public float MomentIndex;
	public bool TooltipPosChanged;
	// end
	public int m_iMomentType;
	public float m_fWhenX;
	public float m_fWidth;
	public float m_fHeight;		
	/// <summary>
	/// A struct copy of the moment carries this texture reference along with its other fields.
	/// </summary>
	public Texture2D m_tImg;
	public int m_iIndex;
	public float m_fWhenY;
	public int m_iMomentCount;
	public string m_strTooltipText;
	public bool m_bShouldHighlight;
    public Vector3 m_vImgScale;
    public Vector3 m_vHighlightedDisplayScale;
};
