/*
 * Advert platform contract: initialise with an app id and optional token, check availability by
 * type, then request, display, or do both, with completion and failure callbacks.
 */
namespace DallaVo.Utilities.Adverts
{
	using System;

	public interface IAdvertPlatform
	{
		void Initialise(string appId, string securityToken = "");

		bool HasAdOfType(AdType adType);

		/// <summary>
		/// Request failures report a string, while display failures report an AdWatchFailReason.
		/// </summary>
		void RequestAd(AdType adType, Action complete, Action<string> failed);
		void DisplayAd(AdType adType, Action adFullyWatched, Action<AdWatchFailReason> completionError);
		void RequestAndDisplayAd(AdType adType, Action adFullyWatched, Action<AdWatchFailReason> failed);
	}
}
