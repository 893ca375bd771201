namespace DallaVo {
    public static class DebugLogging {
        /// <summary>
        /// Logs the message under the context's type name.
        /// </summary>
        public static void Log(object context, string message) {
            UnityEngine.Debug.Log("[" + context.GetType().Name + "] " + message);
        }
    }
}
