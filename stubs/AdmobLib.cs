// Stand-in for the AdMob ad wrapper the game calls. There are no ads here: each call does nothing.
public static class AdmobLib
{
	public static void LoadBannerAd ()
	{
	}

	public static void RemoveBanner ()
	{
	}

	public static void LoadInterstitialAd ()
	{
	}
}
