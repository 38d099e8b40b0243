/// <summary>
/// Card tiers as numbers, matching CIGModelPlayer.EPlayerTier.
/// </summary>
public class GameProperties
{
    public static class eTier
    {
        public const int GOLD = (int)CIGModelPlayer.EPlayerTier.Gold;
        public const int _SIZE = (int)CIGModelPlayer.EPlayerTier.None;
    }
}
