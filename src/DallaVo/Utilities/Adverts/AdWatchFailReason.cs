/*
 * Why an advert display ended without a full watch, passed to display failure callbacks.
 */
namespace DallaVo.Utilities.Adverts
{
	public enum AdWatchFailReason
	{
		PlatformError,
		UserCancelled
	}
}
