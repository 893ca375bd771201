/*
 * Drives the fades and input state of the game's UI canvases and of the puzzle shapes. The public
 * methods for pause, settings, menu, resume, game start and first-time-user screens only set
 * CanvasGroup interactable and raycast flags and store alpha targets. Update then eases every
 * canvas, the hint material and, when flagged, the shape parts toward those targets each frame. A
 * level-complete notification closes the first-time-user overlay, and OpenGame hands control to
 * the state machine to start the next level.
 */
using DallaVo;
using UnityEngine;

public class UiController : ManagedBehaviour<LevityUiManager>
{
    [SerializeField] CanvasGroup hintCanvas;
    [SerializeField] CanvasGroup menuCanvas;
    [SerializeField] CanvasGroup inGameCanvas;
    [SerializeField] CanvasGroup pauseCanvas;
    [SerializeField] CanvasGroup settingsCanvas;
    [SerializeField] CanvasGroup ftueCanvas;
    [SerializeField] Material hintMaterial;
    float hintAlphaTarget;
    float pauseCanvasAlphaTarget;
    float menuCanvasAlphaTarget;
    float settingsAlphaTarget;
    float ftueCanvasAlphaTarget;
    float shapeAlphaTarget = 1;
    public bool canAlphaShapes;
    public bool paused;
    public HintUiController hintUiController;
    public MenuController menuController;
    public FtueUiController ftueController;
    LevityInitialiser LevityInitialiser => (LevityInitialiser)Initialiser;
    PuzzleStateMachine StateMachine => LevityInitialiser.StateMachineManager;
    DebrisGenerator DebrisGenerator => LevityInitialiser.DebrisManager;
    ShapeController ShapeController => LevityInitialiser.ShapeManager;
    public override void OnInitialise(LevityUiManager ownerManager)
    {
        base.OnInitialise(ownerManager);
        // Registers GameEnd so that every level-complete notification fades out the
        // first-time-user overlay.
        Listen<NotificationLevelComplete>(this, GameEnd);
    }
    void GameEnd(NotificationLevelComplete notification)
    {
        CloseFtue();
    }
    public void OpenPauseMenu()
    {
        pauseCanvas.interactable = true;
        hintCanvas.interactable = false;
        inGameCanvas.interactable = false;
        menuCanvas.interactable = false;
        pauseCanvas.blocksRaycasts = true;
        settingsCanvas.interactable = false;
        settingsCanvas.blocksRaycasts = false;
        // Pausing dims the hint and the shapes to 0.2 instead of hiding them, so the puzzle stays
        // faintly visible behind the pause canvas.
        hintAlphaTarget = 0.2f;
        pauseCanvasAlphaTarget = 1;
        settingsAlphaTarget = 0;
        canAlphaShapes = true;
        paused = true;
        shapeAlphaTarget = 0.2f;
        // Touch input to the puzzle is switched off until Resume switches it back on.
        DetectTouchMovement.SetInteration(false);
    }
    public void OpenSettingsMenu()
    {
        // Only fades and settings flags change here, so the pause canvas fades out while its
        // interactable and raycast flags stay as OpenPauseMenu left them.
        pauseCanvasAlphaTarget = 0;
        settingsAlphaTarget = 1;
        settingsCanvas.interactable = true;
        settingsCanvas.blocksRaycasts = true;
    }
    public void OpenMenu()
    {
        hintCanvas.interactable = false;
        inGameCanvas.interactable = false;
        menuCanvas.interactable = true;
        menuCanvasAlphaTarget = 1;
        pauseCanvasAlphaTarget = 0;
        pauseCanvas.interactable = false;
        pauseCanvas.blocksRaycasts = false;
        settingsAlphaTarget = 0;
        settingsCanvas.interactable = false;
        settingsCanvas.blocksRaycasts = false;
    }
    public void Resume()
    {
        menuCanvas.interactable = false;
        hintCanvas.interactable = true;
        inGameCanvas.interactable = true;
        pauseCanvas.interactable = false;
        pauseCanvas.blocksRaycasts = false;
        settingsCanvas.interactable = false;
        settingsCanvas.blocksRaycasts = false;

        hintAlphaTarget = 0.5f;
        menuCanvasAlphaTarget = 0;
        pauseCanvasAlphaTarget = 0;
        settingsAlphaTarget = 0;
        shapeAlphaTarget = 1;
        canAlphaShapes = true;
        paused = false;
        DetectTouchMovement.SetInteration(true);
    }
    public void OpenFtue()
    {
        ftueCanvasAlphaTarget = 1;
        // The overlay does not block raycasts, so touches pass through it to the UI underneath.
        ftueCanvas.blocksRaycasts = false;
        // Fades in the overlay and then asks the overlay controller to change its own state.
        ftueController.ChangeFtueState();
    }

    public void CloseFtue()
    {
        // Only the fade target changes, so the overlay's raycast setting stays as it was.
        ftueCanvasAlphaTarget = 0;
    }
    public void OpenGame()
    {
        // A game started from a menu opened over the pause screen ends the pause too.
        if (paused)
        {
            Resume();
        }
        menuCanvas.interactable = false;
        hintCanvas.interactable = true;
        inGameCanvas.interactable = true;
        pauseCanvas.interactable = false;
        pauseCanvas.blocksRaycasts = false;
        settingsCanvas.interactable = false;
        settingsCanvas.blocksRaycasts = false;
        // Resetting the visible alpha to 0 makes the hint fade up from nothing to 0.5 rather than
        // continue from its current value.
        hintCanvas.alpha = 0;
        hintAlphaTarget = 0.5f;
        menuCanvasAlphaTarget = 0;
        pauseCanvasAlphaTarget = 0;
        settingsAlphaTarget = 0;
        StateMachine.StartNextLevel();
    }
    void Update()
    {
        UpdateAlphas(settingsAlphaTarget, settingsCanvas);
        UpdateAlphas(hintAlphaTarget, hintCanvas);
        // The hint material has its own shader alpha, which follows the same target as the hint
        // canvas.
        UpdateAlphas(hintAlphaTarget, hintMaterial);
        UpdateAlphas(pauseCanvasAlphaTarget, pauseCanvas);
        UpdateAlphas(menuCanvasAlphaTarget, menuCanvas);
        UpdateAlphas(ftueCanvasAlphaTarget, ftueCanvas);
        if (canAlphaShapes)
        {
            // Shapes are faded only while this flag is set. Pause and Resume set it again, and it
            // clears once every part has reached its target.
            AlphaShapes(shapeAlphaTarget);
        }
    }
    void AlphaShapes(float alpha)
    {
        // The flag is cleared before the loops, and AlphaShape sets it again if any part is still
        // off target, so fading stops on the first frame when every part is close enough.
        canAlphaShapes = false;
        foreach (Transform part in DebrisGenerator.debrisList)
        {
            if (part != null)
            {
                AlphaShape(part, alpha);
            }
        }
        foreach (Transform part in ShapeController.shape.partList)
        {
            if (part != null)
            {
                AlphaShape(part, alpha);
            }
        }
    }
    void AlphaShape(Transform part, float alpha)
    {
        MeshRenderer meshRenderer = part.gameObject.GetComponent<MeshRenderer>();
        // Parts within 0.005 of the target are left alone; reading meshRenderer.material in Unity
        // gives each renderer its own material instance, so each part fades separately.
        if (Mathf.Abs(meshRenderer.material.color.a - alpha) > 0.005f)
        {
            // Any part still fading keeps the fade going for the next frame.
            canAlphaShapes = true;
            float fromAlpha = Mathf.Lerp(meshRenderer.material.color.a, alpha, Time.deltaTime * 4f);
            meshRenderer.material.color = new Color(meshRenderer.material.color.r, meshRenderer.material.color.g, meshRenderer.material.color.b, fromAlpha);
        }
    }
    void UpdateAlphas(float alphaAmount, Material material)
    {
        float alpha = material.GetFloat("_AlphaAmount");
        // Each frame closes the gap to the target by a fraction deltaTime*4: at 60 fps that is
        // about 0.067, so going from 0 toward 1 gives about 0.067, then 0.129. Mathf.Lerp clamps
        // the fraction, so a frame longer than 0.25 s jumps straight to the target.
        alpha = Mathf.Lerp(alpha, alphaAmount, Time.deltaTime * 4f);
        material.SetFloat("_AlphaAmount", alpha);
    }
    void UpdateAlphas(float alphaTo, CanvasGroup canvasGroup)
    {
        // Canvas groups use the same frame-rate-scaled easing and never settle exactly on the
        // target.
        canvasGroup.alpha = Mathf.Lerp(canvasGroup.alpha, alphaTo, Time.deltaTime * 4f);
    }
}
