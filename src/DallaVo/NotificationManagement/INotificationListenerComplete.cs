/*
 * Combines the predicate, simple and base listener contracts, adding a per-notification-type check
 * of whether a listener is listening and a call to stop it.
 */
namespace DallaVo.NotificationManagement {
    public interface INotificationListenerComplete : DallaVo.NotificationManagement.INotificationListenerPredicate, DallaVo.NotificationManagement.INotificationListenerSimple, DallaVo.NotificationManagement.INotificationListener {
        bool IsListening<TNotification>(DallaVo.NotificationManagement.INotificationListener listener) where TNotification : DallaVo.NotificationManagement.INotification;
        void StopListener<TNotification>(INotificationListener listener) where TNotification : INotification;
    }
}
