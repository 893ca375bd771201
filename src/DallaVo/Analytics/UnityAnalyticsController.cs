using System.Collections.Generic;

namespace DallaVo.Analytics
{
    /// <summary>
    /// Controller for Unity Analytics services.
    /// </summary>
    public class UnityAnalyticsController : BaseAnalyticsController
    {
        /// <summary>
        /// The player id is not passed on to Unity Analytics.
        /// </summary>
        /// <param name="id">The metrics identifier.</param>
        public override void SetPlayerId(string id)
        {
        }
        /// <summary>
        /// Log event to Unity Analytics.
        /// </summary>
        /// <param name="eventName">The event name.</param>
        /// <param name="eventData">The event data.</param>
        public override void LogCustomEvent(string eventName, Dictionary<string, object> eventData)
        {
            // The event is sent before logging, so a failure while reading the player id cannot
            // stop it from being sent.
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
            string player = string.Empty;
            // Player Id is optional. When it is absent, the log shows an empty id. A null value
            // under that key would throw on ToString.
            if (eventData.ContainsKey("Player Id"))
            {
                player = eventData["Player Id"].ToString();
            }
            DebugLogging.Log(this, $"LogCustomEvent {eventName} ID {player}");
        }
        /// <summary>
        /// Log the transaction to Unity Analytics.
        /// </summary>
        /// <param name="productId">The product identifier.</param>
        /// <param name="price">The price.</param>
        /// <param name="currency">The currency.</param>
        /// <param name="receipt">The receipt.</param>
        /// <param name="signature">The signature.</param>
        public override void LogTransaction(string productId, decimal price, string currency, string receipt, string signature)
        {
            // The receipt and signature are forwarded unchanged. The log line below also writes
            // them out in full, and its label reads LogCustomEvent even though this is a
            // transaction.
            UnityEngine.Analytics.Analytics.Transaction(productId, price, currency, receipt, signature);
            DebugLogging.Log(this, $"LogCustomEvent productId {productId} price {price} currency {currency} receipt {receipt} signature{signature}");
        }
    }
}
