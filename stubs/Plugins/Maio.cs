// Stand-in for the maio movie-ad SDK: no ads are served here. Start raises OnInitialized and OnChangedCanShow;
// CanShow() is true until a test sets canShow to false; Show() prints "[ad] movie played" and raises
// OnStartAd, OnFinishedAd (not skipped) and OnClosedAd.
using System;

public static class Maio
{
    public enum FailedReason
    {
        Unknown,
        NetworkConnection,
        AdStockOut,
    }

    /// <summary>Whether a movie is ready to show; only a test sets it.</summary>
    public static bool canShow = true;

    private const string ZoneId = "";

    public static event Action OnInitialized;
    public static event Action<string, bool> OnChangedCanShow;
    public static event Action<string> OnStartAd;
    public static event Action<string, int, bool, string> OnFinishedAd;
    public static event Action<string> OnClickedAd;
    public static event Action<string> OnClosedAd;
    public static event Action<string, FailedReason> OnFailed;

    public static void Start(string mediaId)
    {
        OnInitialized?.Invoke();
        OnChangedCanShow?.Invoke(ZoneId, canShow);
    }

    public static bool CanShow()
    {
        return canShow;
    }

    public static void Show()
    {
        if (!canShow)
        {
            OnFailed?.Invoke(ZoneId, FailedReason.AdStockOut);
            return;
        }
        OnStartAd?.Invoke(ZoneId);
        Console.WriteLine("[ad] movie played");
        OnFinishedAd?.Invoke(ZoneId, 30, false, string.Empty);
        OnClosedAd?.Invoke(ZoneId);
    }
}
