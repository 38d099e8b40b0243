/*
 * Unity component, active in the editor too, holding from/to points for regular and spin bowlers
 * plus a row and column count.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CBowlingAIRegionData : CObjectBehaviour
{
	public Vector3 m_pointFrom;
	public Vector3 m_pointTo;

	public Vector3 m_pointFrom_ForSpinBowler;
	public Vector3 m_pointTo_ForSpinBowler;

	public int m_rows;
	public int m_cols;

	private float m_cellWidth = 0;
	private float m_cellHeight = 0;

	protected override void OnStart () 
	{
		base.OnStart();
	}
}
