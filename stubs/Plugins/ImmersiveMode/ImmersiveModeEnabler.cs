// Stand-in for the Android immersive-mode plugin: there is no navigation bar here to hide.
public class ImmersiveModeEnabler
{
	static readonly ImmersiveModeEnabler s_Instance = new ImmersiveModeEnabler();

	public static ImmersiveModeEnabler p_GetInstance { get { return s_Instance; } }

	public void HideNavigationBar() { }
}
