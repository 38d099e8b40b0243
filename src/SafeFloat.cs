/*
 * Hides a float by storing it plus a random offset of 1 to 999, which is regenerated on each set;
 * reading subtracts it, so a default struct reads 0.
 */
using UnityEngine;

struct SafeFloat
{
	private int m_Random;
	private float m_Value;
	private SafeFloat(float val)
	{
		m_Random = Random.Range(1,1000);
		m_Value = val + m_Random ;
	}
	
	public float Value {
		get {
			float val = m_Value - m_Random ;
			return val;
		}
		set {
			float val  = Value;
			m_Random = Random.Range(1,1000);
			val = value;
			m_Value  = val + m_Random;
		}
	}
	
	public static explicit operator SafeFloat(float value){ return new SafeFloat(value); } 
	public static implicit operator float(SafeFloat me) { return me.Value; }
	
}
