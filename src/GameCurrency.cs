/// <summary>
/// The two in-game currencies: silver (the profile's Dust) and gold.
/// </summary>
public enum GameCurrency
{
	SILVER,
	GOLD
}
