// Stand-in for the i-mobile ad SDK's Unity plugin: no ads are served here. A banner made visible prints
// "[ad] banner shown"; a full-screen ad prints "[ad] interstitial shown".
using System;

public static class IMobileSdkAdsUnityPlugin
{
    public enum AdType
    {
        Banner,
        BigBanner,
        Medium,
    }

    public enum AdAlignPosition
    {
        Left,
        Center,
        Right,
    }

    public enum AdValignPosition
    {
        Top,
        Middle,
        Bottom,
    }

    private static int lastAdViewId;

    public static void registerInline(string publisherId, string mediaId, string spotId)
    {
    }

    public static void registerFullScreen(string publisherId, string mediaId, string spotId)
    {
    }

    public static void start(string spotId)
    {
    }

    public static void addObserver(string gameObjectName)
    {
    }

    public static int show(string spotId, AdType adType, AdAlignPosition alignPosition, AdValignPosition valignPosition, bool sizeAdjust)
    {
        return ++lastAdViewId;
    }

    public static void show(string spotId)
    {
        Console.WriteLine("[ad] interstitial shown");
    }

    public static void setVisibility(int adViewId, bool visible)
    {
        if (visible)
        {
            Console.WriteLine("[ad] banner shown");
        }
    }
}
