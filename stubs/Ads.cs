// Stand-in for the video ad network: every zone (interstitial, rewarded video, cross-promotion) is
// always ready; showing one prints "[ad] zone", and a rewarded video reports that it was watched.
using System;

public static class Ads
{
    public static bool IsReady(string zone)
    {
        return true;
    }

    public static void Show(string zone)
    {
        Console.WriteLine("[ad] " + zone);
    }

    public static void ShowRewarded(string zone, Action<bool> onFinished)
    {
        Show(zone);
        onFinished(true);
    }
}
