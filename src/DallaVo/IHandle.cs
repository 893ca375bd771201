namespace DallaVo {
    /// <summary>
    /// Cancel returns a bool, so callers can tell whether the cancel request took effect.
    /// </summary>
    public interface IHandle
    {
        //  Cancel the handle execution.
        //  EG. For a client server execution an request to cancel will be sent to the server.
        //  EG. For an extended actions a request to cancel will be sent to the extended action manager.
        //  NOTE: This is a complete and absolute shutdown, there is not pausing.
        bool Cancel();
    }
}
