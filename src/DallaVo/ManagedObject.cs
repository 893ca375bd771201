using DallaVo.Execution;
using DallaVo.NotificationManagement;

namespace DallaVo {
    /// <summary>
    /// A plain object owned by a manager: the caller starts it with OnInitialise, and it runs
    /// OnUpdate through the manager's initialiser while registered.
    /// </summary>
    public class ManagedObject<TManager> : IManaged<TManager> where TManager : DallaVo.Manager {
        public TManager Manager { get; private set; }

        public DallaVo.Hierarchy.Initialiser Initialiser => Manager?.Initialiser;

        public virtual void OnInitialise(TManager ownerManager) {
            Manager = ownerManager;
        }

        public virtual void OnShutdown() {
        }

        public void Dispose() {
            OnShutdown();
        }

        public bool IsRegisteredForUpdate(UpdateType updateType) {
            return Initialiser.IsRegisteredForUpdate(updateType, OnUpdate);
        }

        public void RegisterForUpdate(UpdateType updateType) {
            Initialiser.RegisterForUpdate(updateType, OnUpdate);
        }

        public void UnregisterForUpdate(UpdateType updateType) {
            Initialiser.UnregisterForUpdate(updateType, OnUpdate);
        }

        public virtual UpdateState OnUpdate() {
            return UpdateState.Finished;
        }

        public void Trigger(INotification notification) {
            Initialiser.Trigger(notification);
        }
    }
}
