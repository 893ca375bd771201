namespace DallaVo.DataManagement {
    /// <summary>
    /// The base of the game's stored data, read from Json.
    /// </summary>
    public class DataStorage {
    }
}
