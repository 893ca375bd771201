using System;

namespace DallaVo.Execution {
    /// <summary>
    /// Outcomes are split: onFailed carries an IError reported by the operation, while onException
    /// carries a thrown Exception. Inside a handler, check IsExecuting instead of assuming its
    /// value.
    /// </summary>
    public interface IAsyncExecutorCallbacks<TExecutor> where TExecutor : IAsyncExecutor {
        //  Interupt execution has been cancelled.
        //  NOTE: You can learn IsExecuting to learn if this will already of been changed.
        event Action<TExecutor> onCancel;

        //  Execution has finished successfully.
        //  NOTE: You can learn IsExecuting to learn if this will already of been changed.
        event Action<TExecutor> onComplete;

        //  Failed to be execute successfully.
        //  EG. For a client server execution an error response was given by the server.
        //  NOTE: You can learn IsExecuting to learn if this will already of been changed.
        event Action<TExecutor, IError> onFailed;

        //  Exception occured during execution.
        //  EG. For a client server execution, a timeout or network connection error occurred.
        //  NOTE: You can learn IsExecuting to learn if this will already of been changed.
        event Action<TExecutor, Exception> onException;
    }
}
