/// <summary>
/// The store this build is published for, in the order of CWConstants.graphicsQualityWarning.
/// </summary>
public static class PublishManager
{
	public enum STORE
	{
		GOOGLE_PLAY,
		APPLE_APP_STORE,
		SAMSUNG_APPS,
		AMAZON_APP_STORE
	}

	public static STORE currentStore = STORE.GOOGLE_PLAY;
}
