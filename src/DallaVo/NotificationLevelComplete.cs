/*
 * Notification carrying a level number, the time taken and an average time, all filled in by the
 * constructor and left as public fields.
 */
using DallaVo.NotificationManagement;

namespace DallaVo
{
    public class NotificationLevelComplete : BaseNotification
    {
        public int level;
        public float timeTaken;
        public float averageTimeTaken;

        public NotificationLevelComplete(int levelComplete, float timeToComplete, float averageTimeToComplete)
        {
            level = levelComplete;
            timeTaken = timeToComplete;
            averageTimeTaken = averageTimeToComplete;
        }
    }
}
