/*
 * Drives each puzzle level as a state machine that takes one step per frame once both cameras have
 * loaded. Scene loading clones the main camera and then, inside its callback, the answer camera.
 * Only after the second clone does it set LoadingShape and register for updates. The usual path
 * is: load the shape, set up the answer camera, shift the parts, generate debris, then play. When
 * a part is finished, the machine checks for another part. If there is one, it flies the debris
 * out and loops back to camera setup; otherwise it completes the level.
 */
using DallaVo;
using UnityEngine;
using UnityEngine.Rendering;

public class PuzzleStateMachine : Manager
{
    public CameraControl cameraControl;

    /// <summary>
    /// States with no case in UpdateState, such as InMenus, leave the machine idle until
    /// StartNextLevel sets LoadingShape again.
    /// </summary>
    public enum PuzzleState { LoadingShape, GenerateDebris, MoveAnswerCamera, ShiftAnswer, Playing, CompletePart, CheckForNextPart, ReadyingNextPart, FlyDebrisOut, LevelComplete, InMenus, InFtue }

    public PuzzleState state { get; private set; }


    private LevityInitialiser LevityInitialiser { get { return (LevityInitialiser)Initialiser; } }
    private ShapeController shapeController { get { return LevityInitialiser.ShapeManager; } }
    private DebrisGenerator debrisGenerator { get { return LevityInitialiser.DebrisManager; } }
    private AnswerCameraController answerCameraController { get { return LevityInitialiser.AnswerCameraManager; } }
    private LevelManager levelManager { get { return LevityInitialiser.LevelManager; } }
    private AssetManagement.AssetManager AssetManager { get { return LevityInitialiser.AssetManager; } }
    private MenuController menuController { get { return LevityInitialiser.UiManager.uiController.menuController; } }
    private UiController UiController { get { return LevityInitialiser.UiManager.uiController; } }

    private bool debrisGenerating = false;
    /// <summary>
    /// True only for the first LoadShape after startup, when ShapeController stores the previous
    /// level and returns to the first level before loading.
    /// </summary>
    private bool loadMenu = true;

    public override void OnLoadSceneAssets(AssetManagement.AssetManager.IHandle parentHandle)
    {
        base.OnLoadSceneAssets(parentHandle);
        DefaultAsynchronousOperation<CameraControl> cameraOp = new DefaultAsynchronousOperation<CameraControl>();
        // The answer camera is cloned only after the main camera arrives, so both are registered
        // and assigned before the first update runs.
        cameraOp.completionAction += (camera) =>
        {
            cameraControl = camera;
            RegisterManagedBehaviour(cameraControl);
            DefaultAsynchronousOperation<AnswerCamera> answerCameraOp = new DefaultAsynchronousOperation<AnswerCamera>();
            answerCameraOp.completionAction += (answerCam) =>
            {
                answerCameraController.answerCamera = answerCam;
                Trigger(new NotificationAnswerCameraLoaded());
                RegisterManagedBehaviour(answerCameraController.answerCamera);
                state = PuzzleState.LoadingShape;
                RegisterForUpdate();
                Debug.Log("Finished loading cameras at: " + Time.time);
            };
            AssetManager.CloneAsset("AnswerCamera", answerCameraOp);

        };
        AssetManager.CloneAsset("Camera", cameraOp);
    }

    private void LoadShape()
    {
        // Seeding from the level makes later UnityEngine.Random draws, such as the part depths in
        // Shape, repeat for the same level when they are made in the same order.
        Random.InitState(levelManager.GetCurrentLevel().randomSeed);
        cameraControl.LookAway();
        GameObject levelPrefab = shapeController.LoadPrefab(loadMenu);
        loadMenu = false;
        while (levelPrefab == null) { }
        state = PuzzleState.MoveAnswerCamera;
    }

    private void GenerateDebris()
    {
        cameraControl.InitialseCamera();
        // The state leaves GenerateDebris only through this callback: ordinary levels go to
        // Playing, tutorial levels go to InFtue.
        debrisGenerator.AddDebrisForShape(() =>
        {
            if (!levelManager.GetCurrentLevel().IsFtueLevel)
            {
                state = PuzzleState.Playing;
            }
            else
            {
                state = PuzzleState.InFtue;
            }

        });
    }

    private void SetupAnswerCamera()
    {
        answerCameraController.SetUpAnswerCamera();
        state = PuzzleState.ShiftAnswer;
    }

    private void ShiftAnswer()
    {
        shapeController.ShiftPartsInShape();
        state = PuzzleState.GenerateDebris;
    }

    private void CheckPartComplete()
    {
        if (answerCameraController.Complete())
        {
            state = PuzzleState.CheckForNextPart;
        }
    }

    private void ReadyNextPart()
    {
        shapeController.IncrementPuzzleIndex();
        state = PuzzleState.FlyDebrisOut;
    }

    private void FlyDebrisOut()
    {
        // Going back to MoveAnswerCamera gives the next part the same camera setup, shift and
        // debris steps as the first part.
        debrisGenerator.InterpolateDebrisOut(() => { state = PuzzleState.MoveAnswerCamera; });
    }

    private void CheckForNextPart()
    {
        if (shapeController.AreThereMorePuzzles())
        {
            state = PuzzleState.ReadyingNextPart;
        }
        else
        {
            state = PuzzleState.LevelComplete;
        }
    }

    private void OpenFtue()
    {
        UiController.OpenFtue();
        // With no shape loaded the machine waits in InMenus; otherwise it returns to Playing and
        // checks for part completion.
        if (shapeController.shape == null)
        {
            state = PuzzleState.InMenus;
        }
        else
        {
            state = PuzzleState.Playing;
        }
    }

    private void CompleteLevel()
    {
        levelManager.SetCurrentLevelComplete();

        // These flags are read before IncrementCurrentLevel, so they describe the level just
        // finished, not the next one.
        if (levelManager.GetCurrentLevel().openMenuOnCompletion)
        {
            menuController.OpenMenus();
        }
        

        if (levelManager.GetCurrentLevel().IsFtueLevel && levelManager.GetCurrentLevel().displayTextAtLevelEnd)
        {
            state = PuzzleState.InFtue;
        }
        else
        {
            state = PuzzleState.InMenus;
        }

        // The level moves on last, so the next LoadingShape pass loads the new current level.
        levelManager.IncrementCurrentLevel(true);
    }

    /// <summary>
    /// Restarts the flow from any state; the next update runs LoadShape.
    /// </summary>
    public void StartNextLevel()
    {
        state = PuzzleState.LoadingShape;
    }
    /// <summary>
    /// Each handler does one step and usually sets the next state, so outside of callbacks the
    /// level advances at most one transition per frame.
    /// </summary>
    private void UpdateState()
    {
        switch (state)
        {
            case PuzzleState.LoadingShape:
                LoadShape();
                break;
            case PuzzleState.GenerateDebris:
                GenerateDebris();
                break;
            case PuzzleState.MoveAnswerCamera:
                SetupAnswerCamera();
                break;
            case PuzzleState.ShiftAnswer:
                ShiftAnswer();
                break;
            case PuzzleState.Playing:
                CheckPartComplete();
                break;
            case PuzzleState.CheckForNextPart:
                CheckForNextPart();
                break;
            case PuzzleState.ReadyingNextPart:
                ReadyNextPart();
                break;
            case PuzzleState.FlyDebrisOut:
                FlyDebrisOut();
                break;
            case PuzzleState.LevelComplete:
                CompleteLevel();
                break;
            case PuzzleState.InFtue:
                OpenFtue();
                break;
        }
    }



    /// <summary>
    /// Always reports Updating, so UpdateState keeps running every frame.
    /// </summary>
    public override Execution.UpdateState OnUpdate()
    {
        UpdateState();
        return Execution.UpdateState.Updating;
    }


}
