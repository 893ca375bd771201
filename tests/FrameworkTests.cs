/*
 * Checks the framework's services on their own: analytics events and transactions, the location
 * controller's polling, timeout, failures and shutdown, asset cloning into an asynchronous
 * operation, and update and notification dispatch. Most facts build a Game, whose disposal resets
 * the host again, and advance time with Player.Frames. The facts read engine state through the
 * stubs, such as Input.location and the recorded analytics events, and steer the location service
 * through Input.SetLocation.
 */
using System.Collections.Generic;
using DallaVo;
using DallaVo.Analytics;
using DallaVo.Execution;
using DallaVo.NotificationManagement;
using DallaVo.Utilities.Location;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// Has no members; an instance serves only as the key under which Listen registers
        /// callbacks and StopListener removes them.
        /// </summary>
        private class Listener : INotificationListener { }

        [Fact]
        public void AnalyticsSendsCustomEventsAndTransactionsWithTheirData()
        {
            // No Game is built here, so the host is reset directly; the assertion that exactly two
            // events were sent depends on nothing being left over from an earlier fact.
            Host.Reset();
            var analytics = new UnityAnalyticsController();
            var eventData = new Dictionary<string, object>();
            eventData["Player Id"] = "p1";
            eventData["score"] = 3;
            analytics.LogCustomEvent("won", eventData);
            // A transaction must arrive as an event named "Transaction" carrying amount, currency
            // and receipt; the signature is passed but not checked.
            analytics.LogTransaction("coins", 0.99m, "GBP", "receipt", "signature");

            var sent = UnityEngine.Analytics.Analytics.sentEvents;
            Assert.Equal(new[] { "won", "Transaction" }, sent.ConvertAll(e => e.name));
            Assert.Equal(3, sent[0].data["score"]);
            Assert.Equal(0.99m, sent[1].data["amount"]);
            Assert.Equal("GBP", sent[1].data["currency"]);
            Assert.Equal("receipt", sent[1].data["receipt"]);
        }

        [Fact]
        public void LocationUpdatesEveryThreeSecondsTimesOutFailsAndStops()
        {
            using var game = new Game();
            Manager owner = game.levity.DataManager;
            var location = new LocationController(10);
            location.OnInitialise(owner);
            var listener = new Listener();
            var updates = new List<NotificationLocationUpdateReceived>();
            var failures = new List<NotificationLocationUpdateFailed.FailReason>();
            owner.Listen<NotificationLocationUpdateReceived>(listener, updates.Add);
            owner.Listen<NotificationLocationUpdateFailed>(listener, failure => failures.Add(failure.Reason));

            // Starting only moves the stubbed service from Stopped to Initializing; the next line
            // plays the device reporting Running with data.
            location.StartUpdatingLocation();
            Assert.Equal(LocationServiceStatus.Initializing, Input.location.status);
            Input.SetLocation(LocationServiceStatus.Running, true, new LocationInfo { latitude = 51.5f });
            // Over these 600 frames the controller must deliver exactly three updates, each
            // carrying the service's lastData.
            Player.Frames(600);
            Assert.Equal(3, updates.Count);
            Assert.Equal(51.5f, updates[0].LocationInfo.latitude);
            location.StopUpdatingLocation();
            // After StopUpdatingLocation, 200 more frames must bring no further updates.
            Player.Frames(200);
            Assert.Equal(3, updates.Count);
            Assert.Equal(LocationServiceStatus.Stopped, Input.location.status);

            location.StartUpdatingLocation();
            // The service is now left at Initializing with no data; 590 frames pass without a
            // failure, and the 20 after them must raise the Timeout that heads the list asserted
            // below.
            Player.Frames(590);
            Assert.Empty(failures);
            Player.Frames(20);
            // Each pass restarts polling and reports Failed for one frame; isEnabledByUser false
            // must map to UserDisabled and true to Generic, in that order after the Timeout.
            foreach (bool enabledByUser in new[] { false, true })
            {
                location.StartUpdatingLocation();
                Input.SetLocation(LocationServiceStatus.Failed, enabledByUser, default);
                Player.Frames(1);
            }
            Assert.Equal(new[] { NotificationLocationUpdateFailed.FailReason.Timeout, NotificationLocationUpdateFailed.FailReason.UserDisabled, NotificationLocationUpdateFailed.FailReason.Generic }, failures);
            // After a failure the controller must no longer be registered for Update.
            Assert.False(location.IsRegisteredForUpdate(UpdateType.Update));

            location.StartUpdatingLocation();
            // Shutting down while polling must both unregister the controller and stop the
            // location service.
            location.OnShutdown();
            Assert.False(location.IsRegisteredForUpdate(UpdateType.Update));
            Assert.Equal(LocationServiceStatus.Stopped, Input.location.status);
        }

        [Fact]
        public void CloningAnUnknownAssetOrOneWithoutTheComponentFailsTheOperation()
        {
            using var game = new Game();
            // One operation is reused for all three clones, and completionAction collects only
            // successful results; the first two requests name an unknown asset and one without a
            // CameraControl, so neither may complete.
            var operation = new DefaultAsynchronousOperation<CameraControl>();
            var clones = new List<CameraControl>();
            operation.completionAction += clones.Add;
            game.levity.AssetManager.CloneAsset("Nothing", operation);
            game.levity.AssetManager.CloneAsset("AnswerCamera", operation);
            Assert.Empty(clones);

            game.levity.AssetManager.CloneAsset("Camera", operation, game.levity.DataManager, null, false);
            // The successful clone must be parented under the DataManager object that was passed
            // in.
            Assert.Same(game.levity.DataManager.transform, Assert.Single(clones).transform.parent);
        }

        [Fact]
        public void UpdatesRunUntilFinishedAndNotificationsReachTheirTypesListenersUntilStopped()
        {
            using var game = new Game();
            int runs = 0;
            // The callback counts its runs and returns Updating on runs 1 and 2 and Finished on
            // run 3, so five frames must leave the count at 3, with no run after Finished.
            game.levity.RegisterForUpdate(UpdateType.LateUpdate, () => ++runs < 3 ? UpdateState.Updating : UpdateState.Finished);
            Player.Frames(5);
            Assert.Equal(3, runs);

            var listener = new Listener();
            int heard = 0;
            game.levity.Listen<NotificationAnswerCameraLoaded>(listener, notification => heard++);
            // A notification of another type must not reach a listener registered for
            // NotificationAnswerCameraLoaded, and after StopListener a further trigger is also
            // unheard, so only the middle trigger counts.
            game.levity.Trigger(new NotificationUiControllerAssigned());
            game.levity.Trigger(new NotificationAnswerCameraLoaded());
            game.levity.StopListener(listener);
            game.levity.Trigger(new NotificationAnswerCameraLoaded());
            Assert.Equal(1, heard);
        }
    }
}
