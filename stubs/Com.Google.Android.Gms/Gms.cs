// Stand-in for the Google Play services Android binding types (Com.Google.Android.Gms) that the
// interfaces in src/Com name; nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class PendingResult<R> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject { }
}
