/// <summary>
/// The debug menu's categories, used as log levels by the states they belong to.
/// </summary>
public class CDebugMenu
{
    public enum DebugMenuCategory
    {
        BOWLING_DEBUG,
    }
}
