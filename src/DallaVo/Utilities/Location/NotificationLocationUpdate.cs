/*
 * Carries the two outcomes LocationController reports: a failure with its reason, or a reading
 * from the location service. Each holds the controller that raised it so listeners can tell
 * sources apart, and properties are set only in the constructors.
 */
using DallaVo.NotificationManagement;
using UnityEngine;

namespace DallaVo.Utilities.Location {
    public class NotificationLocationUpdateFailed : INotification {
        public NotificationLocationUpdateFailed(LocationController locationController, FailReason reason) {
            LocationController = locationController;
            Reason = reason;
        }

        /// <summary>
        /// Timeout comes from initialising too long; UserDisabled and Generic come from the Failed
        /// status.
        /// </summary>
        public enum FailReason {
            Timeout,
            UserDisabled,
            Generic
        }

        public LocationController LocationController { get; private set; }
        public FailReason Reason { get; private set; }
    }

    public class NotificationLocationUpdateReceived : INotification {
        public NotificationLocationUpdateReceived(LocationController locationController, LocationInfo locationInfo) {
            LocationController = locationController;
            LocationInfo = locationInfo;
        }

        public LocationController LocationController { get; private set; }
        /// <summary>
        /// The reading is Input.location.lastData as it was when the notification was triggered.
        /// </summary>
        public LocationInfo LocationInfo { get; private set; }
    }
}
