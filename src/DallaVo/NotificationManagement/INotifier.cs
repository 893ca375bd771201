/*
 * Declares one operation that takes a notification to trigger.
 */
namespace DallaVo.NotificationManagement
{
	public interface INotifier
	{
		void Trigger(INotification notification);
	}
}
