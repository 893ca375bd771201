namespace DallaVo.Execution {
    /// <summary>
    /// FixedUpdate can run zero or several times in one rendered frame.
    /// </summary>
    public enum UpdateType {
        //  Raised from host/main class Update() call.
        Update,

        //  Raised from host/main class LateUpdate() call.
        LateUpdate,

        //  Raised from host/main class FixedUpdate() call.
        FixedUpdate
    }
}
