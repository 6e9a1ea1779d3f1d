// Stand-in for the Heyzap ad SDK: no ad network here. start makes an interstitial available and
// show prints that one was shown.
using System;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	internal static bool started;
	public static void start(int flags) { started = true; }
}

public static class HZInterstitialAd
{
	public static bool isAvailable(string tag) { return HeyzapAds.started; }
	public static void show(string tag) { Console.WriteLine("ad: an interstitial was shown"); }
}
