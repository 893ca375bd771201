/*
 * Extends Unity's user profile with its social platform and an invite action.
 */
namespace DallaVo.Social
{
	using UnityEngine.SocialPlatforms;

	public interface IDallaVoUserProfile : IUserProfile
	{
		SocialPlatform socialPlatform { get; }

		void Invite();
	}
}
