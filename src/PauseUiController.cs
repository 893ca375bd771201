/*
 * Runs the pause menu. Each frame it refreshes the level label and which level buttons can be
 * used. Next and Previous change the level through LevelManager, restart it through the state
 * machine, set canAlphaShapes and start a 2-second countdown. When the countdown drops below zero,
 * the menu closes itself through Resume.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseUiController : MonoBehaviour
{
    [SerializeField]
    private Button nextLevelButton;

    [SerializeField]
    private Button previousLevelButton;

    [SerializeField]
    private Button closeButton;

    [SerializeField]

    private Button settingsButton;

    [SerializeField]
    private Text levelText;

    [SerializeField]
    private UiController uiController;

    private bool canCountDown;

    private float timeToReOpen = .9f;

    private LevityInitialiser LevityInitialiser => (LevityInitialiser)this.uiController.Initialiser;

    private LevelManager LevelManager => this.LevityInitialiser.LevelManager;

    private PuzzleStateMachine StateMachine => this.LevityInitialiser.StateMachineManager;

    private Profile Profile => this.LevityInitialiser.Profile;

    private DataManager DataManager => this.LevityInitialiser.DataManager;

    // Start is called before the first frame update
    private void Start()
    {
        this.nextLevelButton.onClick.AddListener(this.NextLevel);
        this.previousLevelButton.onClick.AddListener(this.PreviousLevel);
        this.closeButton.onClick.AddListener(this.Close);
        this.settingsButton.onClick.AddListener(this.OpenSettings);
    }

    // Update is called once per frame
    private void Update()
    {
        this.levelText.text = this.LevelManager.GetCurrentLevel().levelId.ToString();

        if (this.canCountDown)
        {
            // The countdown only runs after a level change, so the menu stays open on its own for
            // about 2 s and then resumes play.
            this.timeToReOpen -= Time.deltaTime;
            if (this.timeToReOpen < 0f)
            {
                this.canCountDown = false;
                this.timeToReOpen = 2f; // the timer
                this.Close();
            }
        }

        // Level ids at or below 1 have nothing before them.
        if (this.LevelManager.GetCurrentLevel().levelId <= 1)
        {
            this.previousLevelButton.interactable = false;
        }
        else
        {
            this.previousLevelButton.interactable = true;
        }

        if (this.Profile.IsCurrentLevelHighestReached())
        {
            this.nextLevelButton.interactable = false;
        }
        else if (this.Profile.currentLevel > this.DataManager.levelList.Count - 1)
        {
            this.nextLevelButton.interactable = false;
        }
        else
        {
            this.nextLevelButton.interactable = true;
        }
    }

    private void Close()
    {
        this.uiController.Resume();
    }

    private void NextLevel()
    {
        // The level changes before the state machine restarts, so StartNextLevel loads the new
        // level.
        this.LevelManager.IncrementCurrentLevel(false);

        this.StateMachine.StartNextLevel();
        this.uiController.canAlphaShapes = true;
        this.timeToReOpen = 2f; // the timer
        canCountDown = true;
    }

    private void OpenSettings()
    {
        this.uiController.OpenSettingsMenu();
    }

    private void PreviousLevel()
    {
        this.LevelManager.DecreaseCurrentLevel(false);

        this.StateMachine.StartNextLevel();
        this.uiController.canAlphaShapes = true;
        this.timeToReOpen = 2f; // the timer
        canCountDown = true;
    }
}
