/*
 * Declares status logging: free-form messages, key-value pairs, and user identifier, name and
 * email settings.
 */
namespace DallaVo.StatusManagement
{
	public interface IStatusLogging
	{
		void SetKeyValue(string key, object value);
		void Log(string message);

		void SetUserIdentifier(string userId);

		void SetUsername(string username);

		void SetUserEmailAddress(string emailAddress);
	}
}
