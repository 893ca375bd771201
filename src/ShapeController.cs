/*
 * Loads the current level's shape prefab and places it under the answer camera's parent. It wires
 * the prefab's depth faders and perspective components to the two cameras and tracks which puzzle
 * part is active. The state machine calls LoadPrefab, then ShiftPartsInShape, then
 * IncrementPuzzleIndex and AreThereMorePuzzles as parts are solved. The shape's Shape component
 * reads this controller's index and initialiser back.
 */
using DallaVo;
using DallaVo.Utilities;
using UnityEngine;

public class ShapeController : Manager
{
    public Similarity.Shape shape;
    /// <summary>
    /// Zero-based index of the part being solved; Shape compares it with containers named "part"
    /// plus this index.
    /// </summary>
    public int activePuzzleIndex = 0;

    /// <summary>
    /// Local z this controller reached once every part mesh had passed the answer camera's
    /// visibility check.
    /// </summary>
    public float nearestZPosition;

    GameObject prefabInstance;

    private LevityInitialiser LevityInitialiser { get { return (LevityInitialiser)Initialiser; } }
    private LevelManager LevelManager { get { return LevityInitialiser.LevelManager; } }
    private AnswerCameraController AnswerCameraController { get { return LevityInitialiser.AnswerCameraManager; } }
    private Camera activeCamera { get { return LevityInitialiser.StateMachineManager.cameraControl.activeCamera; } }
    private Camera answerCamera { get { return LevityInitialiser.AnswerCameraManager.answerCamera.answerCameraCamera; } }
    private AssetManagement.AssetManager AssetManager { get { return LevityInitialiser.AssetManager; } }
            
		
	private HintUiController uiController { get { return LevityInitialiser.UiManager.uiController.hintUiController; } }
        	
    private GameObject LoadLevelPrefab(bool loadMenu)
    {
        string levelPrefabToLoad = string.Empty;

        // On the menu path, a current level id above zero is saved as previousLevel, and loading
        // then starts from the first level.
        if (loadMenu)
        {
            if (LevelManager.GetCurrentLevel().levelId > 0)
            {
                PlayerPreferences.SetInt("previousLevel", LevelManager.GetCurrentLevel().levelId);
            }
            LevelManager.ReturnToFirstLevel();
        }

        levelPrefabToLoad = LevelManager.GetCurrentLevel().prefabName;

        // Resources.Load returns null when no asset has this name, which LoadPrefab handles by
        // retrying from the first level.
        return Resources.Load<GameObject>(levelPrefabToLoad);
            
    }


    public GameObject LoadPrefab(bool loadMenu)
    {
        // A level loaded again without a reset, as when the game starts from the menu, replaces
        // its earlier copy.
        ResetLevityLevel();

        GameObject go = LoadLevelPrefab(loadMenu);

        if (go == null)
        {
            LevelManager.ReturnToFirstLevel();

            go = LoadLevelPrefab(loadMenu);
        }

        prefabInstance = GameObject.Instantiate(go);

        // The instance sits beside the answer camera at local z 50, with no rotation and unit
        // scale.
        prefabInstance.transform.parent = answerCamera.transform.parent;
        prefabInstance.transform.localPosition = new Vector3(0, 0, 50f);
        prefabInstance.transform.localRotation = Quaternion.Euler(Vector3.zero);

        prefabInstance.SetActive(true);
        prefabInstance.transform.localScale = Vector3.one;
        shape = prefabInstance.GetComponent<Similarity.Shape>();
        shape.shapeController = this;
        shape.levelManager = LevelManager;


        DepthFader[] faders = prefabInstance.GetComponentsInChildren<DepthFader>();

        ShiftExtrusionToPerspective[] perspectives = prefabInstance.GetComponentsInChildren<ShiftExtrusionToPerspective>();

        
        foreach (DepthFader fader in faders)
        {
            fader.activeCamera = activeCamera;
            fader.answerCamera = answerCamera;
        }

		// This controller's own transform starts at z 50 and moves forward in 0.1 steps until each
		// part in turn passes MeshVisible. Later parts continue from the z the earlier ones
		// reached, so two failed checks on the first part leave it at 50.2.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 50f);

        foreach (Transform part in shape.partList)
        {
            MeshFilter filter = part.GetComponent<MeshFilter>();
            do
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + 0.1f);
            }
            while (!AnswerCameraController.MeshVisible(filter, part.position, part.rotation, part.localScale));
        }

        nearestZPosition = transform.localPosition.z;

        

        // Each perspective component gets the answer camera before its StartCalculation runs.
        foreach (ShiftExtrusionToPerspective perspective in perspectives)
        {
            perspective.answerCamera = answerCamera;
            perspective.StartCalculation();
        }

        // Runs last, once the prefab, faders and perspective components are set up.
        AnswerCameraController.RenderAnswerCameraToShader();

        return prefabInstance;
    }

    
        

    
    

    public void ShiftPartsInShape()
    {
        // Completion is off while parts move to their shifted places and turns on only when Shape
        // reports every part done.
        AnswerCameraController.canComplete = false;
        shape.ShiftAllParts(() =>
        {
            AnswerCameraController.canComplete = true;
        });
    }

    private void CopyAnswer()
    {
        GameObject copy = GameObject.Instantiate(shape.gameObject);

        copy.transform.parent = transform;
        copy.transform.localPosition = Vector3.zero;

        Vector3 rotation = copy.transform.rotation.eulerAngles;

        rotation = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
    }

    public void IncrementPuzzleIndex()
    {
        uiController.EnableCompleteImage(true);
        activePuzzleIndex++;
        uiController.ChangeActivePuzzleImage();
    }

    public bool AreThereMorePuzzles()
    {
        if (!LevelManager.GetCurrentLevel().useParts)
        {
            return false;
        }

        // With useParts and three parts, indices 0 and 1 give true and index 2 gives false.
        if (activePuzzleIndex < shape.puzzleCount - 1)
        {
            return true;
        }

        else
        {
            return false;
        }
            
    }

    public void ResetLevityLevel()
    {
         // Destroys the previous instance at once, so its components are gone before the new
         // prefab is instantiated.
         GameObject.DestroyImmediate(prefabInstance);
    }
}
