using System;
using DallaVo.NotificationManagement;

namespace DallaVo {
    /// <summary>
    /// A script owned by a manager, which hands itself over through OnInitialise; it shares the
    /// manager's initialiser.
    /// </summary>
    public class ManagedBehaviour<TManager> : UnityBehaviour, IManaged<TManager>, INotificationListenerSimple where TManager : DallaVo.Manager {
        public TManager Manager { get; private set; }

        public DallaVo.Hierarchy.Initialiser Initialiser => Manager?.Initialiser;

        public virtual void OnInitialise(TManager ownerManager) {
            Manager = ownerManager;
        }

        public virtual void OnShutdown() {
            StopListener(this);
        }

        public void Dispose() {
            OnShutdown();
        }

        public void Listen<TNotification>(INotificationListener listener, Action<TNotification> action) where TNotification : INotification {
            Initialiser.Listen(listener, action);
        }

        public void StopListener(INotificationListener listener) {
            Initialiser.StopListener(listener);
        }
    }
}
