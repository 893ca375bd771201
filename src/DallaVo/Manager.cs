/*
 * Gives scene managers an empty asset-loading hook to override, and sends each notification
 * trigger, listen and stop call, and its per-frame update registration, straight on to
 * Initialiser. The registered callback is OnUpdate, which by default returns UpdateState.Finished.
 * A managed behaviour receives this manager, cast to its own manager type, through OnInitialise.
 */
using System;
using DallaVo.AssetManagement;
using DallaVo.Execution;
using DallaVo.NotificationManagement;

namespace DallaVo {
    /// <summary>
    /// A manager starts in OnLoadSceneAssets, reaches its peers through its initialiser, and hands
    /// itself to the behaviours it registers.
    /// </summary>
    public class Manager : DallaVo.Hierarchy.BaseManager, INotifier, INotificationListenerSimple, AssetManager.IHandle {
        public virtual void OnLoadSceneAssets(AssetManager.IHandle parentHandle) {
        }

        public void Trigger(INotification notification) {
            Initialiser.Trigger(notification);
        }

        public void Listen<TNotification>(INotificationListener listener, Action<TNotification> action) where TNotification : INotification {
            Initialiser.Listen(listener, action);
        }

        public void StopListener(INotificationListener listener) {
            Initialiser.StopListener(listener);
        }

        protected void RegisterForUpdate() {
            Initialiser.RegisterForUpdate(UpdateType.Update, OnUpdate);
        }

        public virtual UpdateState OnUpdate() {
            return UpdateState.Finished;
        }

        protected void RegisterManagedBehaviour<TManager>(IManaged<TManager> behaviour) where TManager : Manager {
            // The cast throws InvalidCastException when this manager is not a TManager, so a
            // caller must name its own class or one of its bases.
            behaviour.OnInitialise((TManager)this);
        }

        protected void RegisterManagedBehaviour<TManager, TBehaviour>(TBehaviour behaviour) where TManager : Manager where TBehaviour : IManaged<TManager> {
            // Forwards to the overload above, so callers can pass a behaviour by its concrete
            // type.
            RegisterManagedBehaviour<TManager>(behaviour);
        }
    }
}
