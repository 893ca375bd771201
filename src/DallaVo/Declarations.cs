// Types that only the signatures of interfaces name, and that nothing calls: their plainest form.
namespace DallaVo {
    public interface IError {
    }

    public class TouchableBehaviourData {
    }
}

namespace DallaVo.Pattern {
    public interface IProxy {
    }
}

namespace DallaVo.Maths {
    public struct Angle {
    }

    public struct Normal {
    }
}

namespace DallaVo.LocalNotifications {
    public class LocalNotificationManager {
    }

    public class LocalNotification {
    }
}

namespace DallaVo.Social {
    public class SocialPlatform {
    }
}

namespace DallaVo.Timing {
    public struct MonotonicTime {
    }
}

namespace DallaVo.StateManagement {
    public interface IStateMachine : System.IDisposable {
        void RequestState(IState newState);
        void RenderGui();
    }
}

namespace DallaVo.Execution {
    public class AsyncExecutorCollection {
    }
}
