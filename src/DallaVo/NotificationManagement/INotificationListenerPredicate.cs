/*
 * Declares listener registration overloads that pair an action with a predicate, building on the
 * simple action-only registration.
 */
namespace DallaVo.NotificationManagement
{
	using System;

	public interface INotificationListenerPredicate : INotificationListenerSimple
	{
		void Listen<TNotification>(INotificationListener listener, Action<TNotification> action, Predicate<TNotification> predicate) where TNotification : INotification;

		/// <summary>
		/// The constraint lets the predicate test a base notification type while the action takes a
		/// type derived from it.
		/// </summary>
		void Listen<TActionNotification, TPredicateNotification>(INotificationListener listener, Action<TActionNotification> action, Predicate<TPredicateNotification> predicate)
			where TActionNotification : TPredicateNotification
			where TPredicateNotification : INotification
			;
	}
}
