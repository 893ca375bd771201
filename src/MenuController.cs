/*
 * Runs the start screen. Start makes the level text transparent, hooks up the buttons and opens
 * the game view. StartGame hides the start controls, shows the current level id and sets the text
 * to fade in. Update eases the text alpha toward its target, and the first time it reaches 0.9 it
 * sets the target back to 0 and opens the game view again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    [SerializeField]
    private UiController uiController;

    [SerializeField]
    private HintUiController hintUiController;

    [SerializeField]
    private Button menuButton;

    [SerializeField]
    private Button startGameButton;

    [SerializeField]
    private Image outerImage;

    [SerializeField]
    private Text levelText;

    private bool fade;

    private float alphaTarget;

    private float buttonAlphaTarget = 1f;

    private LevityInitialiser LevityInitialiser => (LevityInitialiser)this.uiController.Initialiser;

    private LevelManager LevelManager => this.LevityInitialiser.LevelManager;

    // Start is called before the first frame update
    private void Start()
    {
        this.levelText.color = new Color(this.levelText.color.r, this.levelText.color.g, this.levelText.color.b, 0);

        this.alphaTarget = 0f;
        this.buttonAlphaTarget = 1f;
        this.startGameButton.onClick.AddListener(this.StartGame);
        this.menuButton.onClick.AddListener(this.OpenMenus);
        this.uiController.OpenGame();
    }

    public void StartGame()
    {
        this.alphaTarget = 1f;
        this.startGameButton.gameObject.SetActive(false);
        this.outerImage.gameObject.SetActive(false);
        this.levelText.text = this.LevelManager.GetCurrentLevel().levelId.ToString();
        // Any completion image left showing is hidden when play starts.
        hintUiController.EnableCompleteImage(false);
    }

    public void OpenMenus()
    {
        this.uiController.OpenMenu();
        hintUiController.EnableCompleteImage(false);
    }

    private void Update()
    {
        float currentAlpha = this.levelText.color.a;
        float currentButtonAlphaa = this.menuButton.image.color.a;
        // Lerp with t = deltaTime closes that fraction of the remaining gap each frame. At 60 fps
        // it closes about 1.6% per frame, so going from 0 to 0.9 takes about 143 frames, or
        // roughly 2.4 s.
        currentAlpha = Mathf.Lerp(currentAlpha, this.alphaTarget, Time.deltaTime);
        currentButtonAlphaa = Mathf.Lerp(currentButtonAlphaa, this.buttonAlphaTarget, Time.deltaTime);

        this.levelText.color =
            new Color(this.levelText.color.r, this.levelText.color.g, this.levelText.color.b, currentAlpha);

        // The fade flag is never cleared, so this switch happens only once per component lifetime.
        if (1f - currentAlpha <= .1f && !fade)
        {
            currentAlpha = 0f;
            this.alphaTarget = 0f;
            this.fade = true;
            this.uiController.OpenGame();
        }
    }
}
