/*
 * String-id contracts for data keys and data storage nodes.
 */
namespace Data {
    public interface IDataKey {
        string id { get; }
    }

    public interface IDataStorageNode {
        string id { get; }
    }
}
