/*
 * Kinds of advert a platform can be asked about, requested or shown.
 */
namespace DallaVo.Utilities.Adverts
{
	public enum AdType
	{
		Interstitial,
		OfferWall,
		VideoReward
	}
}
