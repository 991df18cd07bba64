// Stands in for the InMobi ads plugin for Android (InMobiAndroid): no ad is loaded or shown.
public class InMobiAndroid
{
	public static void createBanner(InMobiAdPosition position, string appId, long slotId, int width, int height, int refreshInterval)
	{
	}

	public static void destroyBanner()
	{
	}

	public static void loadAction(string appId, long placementId)
	{
	}

	public static void showAction(long placementId)
	{
	}
}
