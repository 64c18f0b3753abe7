// Stand-in for the Chartboost ads SDK's CBImpressionError: why an ad failed to load.
namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		Internal,
		InternetUnavailable,
		NoAdFound,
	}
}
