/*
 * Declares a notification subclass with no members, so its type alone carries meaning.
 */
using DallaVo.NotificationManagement;

namespace DallaVo
{
    public class NotificationAnswerCameraLoaded : BaseNotification
    {
    }
}
