using System;

namespace DallaVo {
    /// <summary>
    /// Hands the result to completionAction; a failure, exception or cancel is logged.
    /// </summary>
    public class DefaultAsynchronousOperation<TData> : IAsynchronousOperation<TData> {
        public Action<TData> completionAction;

        public void OnComplete(TData data) {
            completionAction?.Invoke(data);
        }

        public void OnFailed(IError error) {
            DebugLogging.Log(this, "Failed: " + error);
        }

        public void OnException(Exception exception) {
            DebugLogging.Log(this, "Exception: " + exception.Message);
        }

        public void OnCancel() {
            DebugLogging.Log(this, "Cancelled");
        }
    }
}
