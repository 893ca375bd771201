using System.Collections.Generic;
using DallaVo;

namespace DallaVo.Analytics {
    /// <summary>
    /// Price is a decimal, which keeps currency amounts free of binary floating-point rounding.
    /// </summary>
    public interface IAnalyticsController {
        //  Associates a player Id with local events.
        void SetPlayerId(string id);
        //  Log a custom event.
        void LogCustomEvent(string eventName, Dictionary<string, object> eventData);
        //  Log a In App Purchase transaction.
        void LogTransaction(string productId, decimal price, string currency, string receipt, string signature);
    }
}
