/*
 * Extends Unity's local user with this library's profile type and a friend list.
 */
namespace DallaVo.Social
{
	using UnityEngine.SocialPlatforms;

	public interface IDallaVoLocalUser : ILocalUser, IDallaVoUserProfile
	{
		IDallaVoUserProfile[] GetFriends();
	}
}
