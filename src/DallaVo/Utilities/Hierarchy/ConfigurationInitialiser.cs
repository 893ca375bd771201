using DallaVo.AssetManagement;

namespace DallaVo.Utilities.Hierarchy {
    /// <summary>
    /// An initialiser that also owns the asset manager its managers clone from.
    /// </summary>
    public class ConfigurationInitialiser : DallaVo.Hierarchy.Initialiser {
        public AssetManager AssetManager { get; private set; }

        protected override void OnInitialise() {
            base.OnInitialise();
            AssetManager = new AssetManager();
        }
    }
}
