// Stand-in for the Admofi ads SDK's placement enum (the SDK itself is reached through AndroidJavaObject).
public enum AdmofiAdPlacement
{
	TOP_CENTER,
	BOTTOM_CENTER
}
