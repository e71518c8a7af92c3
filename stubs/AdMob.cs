// Stand-in for the AdMob plugin: no ad service here, it prints what a player would see.
using System;

public static class AdMob
{
    static bool requested;

    public static void destroyBanner() { Console.WriteLine("banner ad destroyed"); }

    public static void requestInterstital(string androidId, string iosId) { requested = true; }

    public static void displayInterstital()
    {
        if (requested) Console.WriteLine("interstitial ad shown");
        requested = false;
    }
}
