// Stand-in for the project's ad glue, built with the scripts: ad services are not rebuilt, so no ad is shown.
public static class AdsTest
{
	public static void ShowUnityAdWhenReady()
	{
		System.Console.WriteLine("AdsTest stand-in: no video ad shown");
	}

	public static void _ShowAdmobIntertitial()
	{
		System.Console.WriteLine("AdsTest stand-in: no interstitial ad shown");
	}
}
