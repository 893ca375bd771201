using DallaVo;
using DallaVo.Analytics;
using System.Collections.Generic;

/// <summary>
/// Sends each completed level to the analytics service as a custom event.
/// </summary>
public class AnalyticsManager : Manager
{
    private readonly UnityAnalyticsController analyticsController = new UnityAnalyticsController();

    public override void OnLoadSceneAssets(AssetManagement.AssetManager.IHandle parentHandle)
    {
        base.OnLoadSceneAssets(parentHandle);
        Listen<NotificationLevelComplete>(this, LevelComplete);
    }

    private void LevelComplete(NotificationLevelComplete notification)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData["level"] = notification.level;
        eventData["timeTaken"] = notification.timeTaken;
        eventData["averageTimeTaken"] = notification.averageTimeTaken;
        analyticsController.LogCustomEvent("levelComplete", eventData);
    }
}
