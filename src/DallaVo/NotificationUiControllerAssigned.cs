/*
 * Notification with no members; LevityUiManager triggers it right after storing its cloned
 * UiController.
 */
using DallaVo.NotificationManagement;

namespace DallaVo
{
    public class NotificationUiControllerAssigned : BaseNotification
    {
    }
}
