/*
 * Wires the pause and feedback buttons, and each frame hides both of them when the current level
 * sets doNotDisplayInGameUi.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameUiController : MonoBehaviour
{
    [SerializeField]
    private Button pauseButton;

    [SerializeField]
    private Button feedBackButton;

    [SerializeField]
    private UiController uiController;

    private const string feedbackURL = "https://play.google.com/store/apps/details?id=com.example.similarity";

    private LevityInitialiser LevityInitialiser => (LevityInitialiser)uiController.Initialiser;

    private LevelManager LevelManager => this.LevityInitialiser.LevelManager;

    // Start is called before the first frame update
    private void Start()
    {
        this.pauseButton.onClick.AddListener(this.PauseGame);
        this.feedBackButton.onClick.AddListener(this.OpenFeedback);
    }

    // Update is called once per frame
    private void Update()
    {
        // The check runs every frame, so a level change updates the buttons without any event.
        this.pauseButton.gameObject.SetActive(!this.LevelManager.GetCurrentLevel().doNotDisplayInGameUi);
        this.feedBackButton.gameObject.SetActive(!this.LevelManager.GetCurrentLevel().doNotDisplayInGameUi);
    }

    private void OpenFeedback()
    {
        // Opens the fixed store page in the platform's URL handler.
        Application.OpenURL(feedbackURL);
    }

    private void PauseGame()
    {
        this.uiController.OpenPauseMenu();
    }
}
