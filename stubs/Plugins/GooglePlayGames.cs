// Stand-in for the Google Play Games services types that src/Scripts/Android names: empty types, nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    public class PendingResult<R> where R : Result
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
    {
        public Com.Google.Android.Gms.Common.Api.Status getStatus()
        {
            return null;
        }

        public PlayerStats getPlayerStats()
        {
            return null;
        }
    }
}
