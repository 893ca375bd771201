using DallaVo.Hierarchy;
using UnityEngine;

namespace DallaVo.LocalNotifications {
    //  The interface the platform dependent local notification services is required to implement.
    public interface ILocalNotificationServices {
        //  Request the local notification manager via its initilisation.
        void Initialise(LocalNotificationManager manager);

        //  Request the local notification manager be shutdown.
        void Shutdown();

        //  Request all local notifications be cancelled.
        void CancelAllLocalNotifications();

        //  Request the cancellation of a local notification via id.
        void CancelLocalNotification(int notificationId);

        //  Request a new local notification.
        void ScheduleLocalNotification(LocalNotification notification);
    }
}
