/*
 * When scene assets load, this manager clones a "Ui Front Canvas" asset as a UiController under
 * the given parent handle. Once the asynchronous clone completes, the callback stores the
 * controller, announces it with a notification and registers it as a managed behaviour. The asset
 * manager is reached through the owning initialiser, so the cast to LevityInitialiser throws if
 * another initialiser type owns this manager.
 */
using DallaVo.AssetManagement;

public class LevityUiManager : DallaVo.Manager
{
    public UiController uiController;

// ------------------------------------------- Initialisation ---------------------------------
    
    public override void OnLoadSceneAssets(AssetManager.IHandle parentHandle)
    {
        base.OnLoadSceneAssets(parentHandle);

        var cloneOp = new DallaVo.DefaultAsynchronousOperation<UiController>();
        cloneOp.completionAction += (UiController controller) =>
        {
            uiController = controller;
            // Triggered before registration and after the field is set, so listeners can already
            // read uiController.
            Trigger(new DallaVo.NotificationUiControllerAssigned());
        
            RegisterManagedBehaviour<LevityUiManager, UiController>(uiController);
        };
        AssetManager.CloneAsset<UiController>("Ui Front Canvas", cloneOp, parentHandle, null, false);
    }


    // ------------------------------------------- Private Utility -------------------------------------
    private LevityInitialiser LevityInitialiser
    {
        get { return (LevityInitialiser)Initialiser; }
    }
    
    private DallaVo.AssetManagement.AssetManager AssetManager
    {
        get { return LevityInitialiser.AssetManager; }
    }
}
