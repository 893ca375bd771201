// Stands in for Unity's analytics service (prints each event and keeps it in sentEvents) and for the
// social platform interfaces that the framework's signatures name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Only Ok exists here, and Send always returns it; Unity's AnalyticsResult also has failure
    /// values such as NotInitialized and InvalidData.
    /// </summary>
    public enum AnalyticsResult { Ok }

    public class SentEvent
    {
        public SentEvent(string name, IDictionary<string, object> data) { this.name = name; this.data = data; }
        public string name { get; }
        public IDictionary<string, object> data { get; }
    }

    public static class Analytics
    {
        public static readonly List<SentEvent> sentEvents = new List<SentEvent>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Send(customEventName, new Dictionary<string, object>(eventData));

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) =>
            Send("Transaction", new Dictionary<string, object>
            {
                { "productId", productId }, { "amount", amount }, { "currency", currency },
                { "receipt", receiptPurchaseData }, { "signature", signature }
            });

        private static AnalyticsResult Send(string name, IDictionary<string, object> data)
        {
            sentEvents.Add(new SentEvent(name, data));
            Console.WriteLine($"Analytics {name}: " + string.Join(", ", data.Select(pair => $"{pair.Key}={pair.Value}")));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { }

    public interface ILocalUser : IUserProfile { }
}
