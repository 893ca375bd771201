namespace DallaVo.Collections.Generic {
    /// <summary>
    /// The framework's collections are the system's, so they pass wherever those are taken.
    /// </summary>
    public class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue> {
    }

    public interface IEnumerable<T> : System.Collections.Generic.IEnumerable<T> {
    }
}
