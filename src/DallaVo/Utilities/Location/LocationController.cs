/*
 * Turns Unity's device location service into notifications by polling its status once per frame
 * after it has been started. StartUpdatingLocation registers for updates, starts the service and
 * resets both timers. OnUpdate then sorts each frame by status: it adds up time spent initialising
 * against the timeout, raises a received notification about every three seconds while running, and
 * stops with a failure notification on timeout or failure. StopUpdatingLocation stops the service
 * and drops the update registration, and shutdown goes through it too.
 */
using DallaVo.NotificationManagement;
using UnityEngine;

namespace DallaVo.Utilities.Location {
    public class LocationController : ManagedObject<Manager> {
        private float timeout;

        private float initTime;
        private float runningTime;

        /// <summary>
        /// The timeout is compared against summed frame times, so with 10 it fails on the first
        /// Initializing frame where initTime passes 10.
        /// </summary>
        public LocationController(int timeoutSeconds) {
            timeout = timeoutSeconds;
        }

        public override void OnInitialise(Manager ownerManager) {
            base.OnInitialise(ownerManager);
        }

        public void StartUpdatingLocation() {
            // The check keeps a second start call from registering twice.
            if (!IsRegisteredForUpdate(Execution.UpdateType.Update)) {
                RegisterForUpdate(Execution.UpdateType.Update);
            }

            Input.location.Start();
            // Resetting both counters gives a restart a fresh timeout window and delays its first
            // reading by about three seconds.
            initTime = 0;
            runningTime = 0;
        }

        public void StopUpdatingLocation() {
            Input.location.Stop();
            if (IsRegisteredForUpdate(Execution.UpdateType.Update)) {
                UnregisterForUpdate(Execution.UpdateType.Update);
            }
        }

        public override Execution.UpdateState OnUpdate() {
            switch (Input.location.status) {
                case LocationServiceStatus.Initializing:
                    initTime += Time.deltaTime;
                    if (initTime > timeout) {
                        // Took too long to get going
                        StopUpdatingLocation();
                        Trigger(new NotificationLocationUpdateFailed(this,
                            NotificationLocationUpdateFailed.FailReason.Timeout));
                    }

                    break;
                case LocationServiceStatus.Running:
                    runningTime += Time.deltaTime;
                    // At 60 fps about 180 frames reach 3; resetting to zero drops any overshoot,
                    // so readings come slightly more than three seconds apart.
                    if (runningTime >= 3.0f) {
                        // We only want updates every few seconds so saves a little processing
                        runningTime = 0.0f;
                        Trigger(new NotificationLocationUpdateReceived(this, Input.location.lastData));
                    }

                    break;
                case LocationServiceStatus.Failed:
                    // Something went wrong
                    StopUpdatingLocation();
                    // A failure with location disabled by the user is reported as UserDisabled,
                    // otherwise as Generic.
                    Trigger(new NotificationLocationUpdateFailed(this,
                        Input.location.isEnabledByUser
                            ? NotificationLocationUpdateFailed.FailReason.Generic
                            : NotificationLocationUpdateFailed.FailReason.UserDisabled));
                    break;
            }

            // Updating is returned on every path, even after StopUpdatingLocation has unregistered
            // this object.
            return Execution.UpdateState.Updating;
        }

        public override void OnShutdown() {
            StopUpdatingLocation();
            base.OnShutdown();
        }
    }
}
