namespace DallaVo.Execution {
    //  NOTE: Follows Microsoft Async/Await pattern. See remarks <http://msdn.microsoft.com/en-us/library/system.iasyncresult.aspx>.
    public interface IAsyncExecutor : IAsynchronousOperation, IHandle, IAsynchronousOperationFailure {
        //  In-progress status of async operation.
        //  NOTE: IsExecuting == false guarantees callbacks will be, or have been raised.
        bool IsExecuting { get; }
    }
}
