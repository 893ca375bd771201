/*
 * Declares registering a per-type action for a listener, and stopping a listener by reference.
 */
namespace DallaVo.NotificationManagement
{
	using System;

	public interface INotificationListenerSimple : INotificationListener
	{
		void Listen<TNotification>(INotificationListener listener, Action<TNotification> action) where TNotification : INotification;

		void StopListener(INotificationListener listener);
	}
}
