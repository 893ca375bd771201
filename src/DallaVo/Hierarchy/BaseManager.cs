namespace DallaVo.Hierarchy {
    /// <summary>
    /// A manager lives on its own child of the initialiser that acquired it.
    /// </summary>
    public class BaseManager : DallaVo.UnityBehaviour {
        public Initialiser Initialiser { get; internal set; }
    }
}
