/*
 * Callback contracts for asynchronous work: a shared failure, exception and cancel set, plus
 * completion with no data or with typed TData.
 */
using System;

namespace DallaVo {
    public interface IAsynchronousOperation : IAsynchronousOperationFailure {
        void OnComplete();
    }

    public interface IAsynchronousOperationFailure {
        void OnFailed(IError error);
        void OnException(Exception exception);
        void OnCancel();
    }

    public interface IAsynchronousOperation<TData> : IAsynchronousOperationFailure {
        void OnComplete(TData data);
    }
}
