/// <summary>
/// Game-specific initialiser that, after the base initialisation runs, acquires nine managers by
/// type and exposes each through a property that only this class can set. Every property stays null
/// until OnInitialise has run, so other code should read them only after initialisation.
/// LevityUiManager depends on this class: it casts its Initialiser to LevityInitialiser to reach
/// the AssetManager, so that manager must be created by this initialiser.
/// </summary>
public class LevityInitialiser : DallaVo.Utilities.Hierarchy.ConfigurationInitialiser
{
    public AnalyticsManager AnalyticsManager { get; private set; }
    public LevelManager LevelManager { get; private set; }
    public DataManager DataManager { get; private set; }
    public DebrisGenerator DebrisManager { get; private set; }
    public ShapeController ShapeManager { get; private set; }
    public AnswerCameraController AnswerCameraManager { get; private set; }
    public PuzzleStateMachine StateMachineManager { get; private set; }
    public LevityUiManager UiManager { get; private set; }
    public Profile Profile { get; private set; }
// ------------------------------------------- Initialisation ---------------------------------

    protected override void OnInitialise()
    {
        base.OnInitialise();

        AnalyticsManager = AcquireManager<AnalyticsManager>();
        LevelManager = AcquireManager<LevelManager>();
        DataManager = AcquireManager<DataManager>();
        DebrisManager = AcquireManager<DebrisGenerator>();
        ShapeManager = AcquireManager<ShapeController>();
        AnswerCameraManager = AcquireManager<AnswerCameraController>();
        StateMachineManager = AcquireManager<PuzzleStateMachine>();
        UiManager = AcquireManager<LevityUiManager>();
        Profile = AcquireManager<Profile>();
    }
}
