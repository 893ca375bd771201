using System;
using System.Collections.Generic;
using System.Linq;
using DallaVo.Execution;
using DallaVo.NotificationManagement;
using UnityEngine;

namespace DallaVo.Hierarchy {
    /// <summary>
    /// Acquires the managers, starts each one in order, runs the registered updates from its own
    /// Update, LateUpdate and FixedUpdate, and holds the one notification hub.
    /// </summary>
    public class Initialiser : DallaVo.UnityBehaviour, IInitialiser, INotifier, INotificationListenerSimple {
        private readonly List<BaseManager> managers = new List<BaseManager>();
        private readonly Dictionary<UpdateType, List<UpdateDelegate>> updates = new Dictionary<UpdateType, List<UpdateDelegate>>();
        private readonly List<(Type type, INotificationListener listener, Action<INotification> action)> listeners = new List<(Type, INotificationListener, Action<INotification>)>();

        private void Awake() {
            OnInitialise();
            foreach (Manager manager in managers.OfType<Manager>()) {
                manager.OnLoadSceneAssets(manager);
            }
        }

        protected virtual void OnInitialise() {
        }

        protected TManager AcquireManager<TManager>() where TManager : BaseManager, new() {
            TManager manager = new GameObject(typeof(TManager).Name).AddComponent<TManager>();
            manager.transform.SetParent(transform, false);
            manager.Initialiser = this;
            managers.Add(manager);
            return manager;
        }

        public TManager GetManager<TManager>() where TManager : BaseManager, new() {
            return managers.OfType<TManager>().FirstOrDefault();
        }

        public bool TryGetManager<TManager>(out TManager manager) where TManager : BaseManager, new() {
            manager = GetManager<TManager>();
            return manager != null;
        }

        // ------------------------------------------- Updates ---------------------------------

        private List<UpdateDelegate> UpdatesOf(UpdateType updateType) {
            if (!updates.TryGetValue(updateType, out List<UpdateDelegate> list)) {
                updates[updateType] = list = new List<UpdateDelegate>();
            }
            return list;
        }

        public bool IsRegisteredForUpdate(UpdateType updateType, UpdateDelegate callback) {
            return UpdatesOf(updateType).Contains(callback);
        }

        public void RegisterForUpdate(UpdateType updateType, UpdateDelegate callback) {
            UpdatesOf(updateType).Add(callback);
        }

        public void UnregisterForUpdate(UpdateType updateType, UpdateDelegate callback) {
            UpdatesOf(updateType).Remove(callback);
        }

        // A callback that returns Finished is dropped; one unregistered during the loop is skipped.
        private void RunUpdates(UpdateType updateType) {
            List<UpdateDelegate> list = UpdatesOf(updateType);
            foreach (UpdateDelegate callback in list.ToArray()) {
                if (list.Contains(callback) && callback() == UpdateState.Finished) {
                    list.Remove(callback);
                }
            }
        }

        private void Update() {
            RunUpdates(UpdateType.Update);
        }

        private void LateUpdate() {
            RunUpdates(UpdateType.LateUpdate);
        }

        private void FixedUpdate() {
            RunUpdates(UpdateType.FixedUpdate);
        }

        // ------------------------------------------- Notifications ---------------------------------

        public void Listen<TNotification>(INotificationListener listener, Action<TNotification> action) where TNotification : INotification {
            listeners.Add((typeof(TNotification), listener, notification => action((TNotification)notification)));
        }

        public void StopListener(INotificationListener listener) {
            listeners.RemoveAll(entry => entry.listener == listener);
        }

        public void Trigger(INotification notification) {
            foreach (var entry in listeners.Where(entry => entry.type == notification.GetType()).ToList()) {
                entry.action(notification);
            }
        }
    }
}
