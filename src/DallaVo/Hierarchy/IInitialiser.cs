/*
 * Fetches a manager by type; TryGetManager reports success through its bool result instead.
 */
namespace DallaVo.Hierarchy {
    public interface IInitialiser {
        TManager GetManager<TManager>() where TManager : DallaVo.Hierarchy.BaseManager, new();

        bool TryGetManager<TManager>(out TManager manager) where TManager : DallaVo.Hierarchy.BaseManager, new();
    }
}
