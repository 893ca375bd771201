namespace DallaVo.Execution {
    /// <summary>
    /// Returning Finished ends the callback; no value pauses it.
    /// </summary>
    public enum UpdateState {
        //  Re-raise the update callback during the next update loop.
        Updating,
        //  Do not raise this update callback during the next update loop.
        Finished
    }
}
