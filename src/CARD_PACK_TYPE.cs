/// <summary>
/// Card pack tiers; EconomyValues compares their int values with the pack index.
/// </summary>
public enum CARD_PACK_TYPE
{
	SILVER,
	GOLD,
	PLATINUM
}
