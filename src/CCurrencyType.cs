using System;

/// <summary>
/// An amount of one currency with the probability of it being rewarded.
/// </summary>
[Serializable]
public class CCurrencyType
{
	public GameCurrency Currency;
	public int Value;
	public float Probability;

	public CCurrencyType(GameCurrency a_currency, int a_value, float a_probability)
	{
		Currency = a_currency;
		Value = a_value;
		Probability = a_probability;
	}

	public override string ToString()
	{
		return string.Format("[{0}:{1} ({2})]", Currency, Value, Probability);
	}
}
