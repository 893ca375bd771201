using System.Collections.Generic;

namespace DallaVo.Analytics {
    /// <summary>
    /// The base of each analytics service's controller.
    /// </summary>
    public abstract class BaseAnalyticsController : IAnalyticsController {
        public abstract void SetPlayerId(string id);

        public abstract void LogCustomEvent(string eventName, Dictionary<string, object> eventData);

        public abstract void LogTransaction(string productId, decimal price, string currency, string receipt, string signature);
    }
}
