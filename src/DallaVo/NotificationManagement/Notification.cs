namespace DallaVo.NotificationManagement {
    /// <summary>
    /// Anything that can be triggered; listeners are found by its exact type.
    /// </summary>
    public interface INotification {
    }

    public interface INotificationListener {
    }

    public abstract class BaseNotification : INotification {
    }
}
