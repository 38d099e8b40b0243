/*
 * Hides an int by storing it plus a random offset of 1 to 999, which is regenerated on each set;
 * reading subtracts it, so a default struct reads 0.
 */
using UnityEngine;

struct SafeInteger
{
	private int m_Random;
	private int m_Value;
	private SafeInteger(int val)
	{
		m_Random = Random.Range(1,1000);
		m_Value = val + m_Random ;
	}
	
	public int Value {
		get {
			int val = m_Value - m_Random ;
			return val;
		}
		set {
			int val  = Value;
			m_Random = Random.Range(1,1000);
			val = value;
			m_Value  = val + m_Random;
		}
	}
	
	public static explicit operator SafeInteger(int value){ return new SafeInteger(value); } 
	public static implicit operator int(SafeInteger me) { return me.Value; }
	
}
