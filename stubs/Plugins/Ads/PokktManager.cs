// Stand-in for the Pokkt offers SDK: the offer wall has no offers, so opening it shows nothing.
public class PokktManager
{
	public static void OpenWall() { }
}
