/*
 * Builds, per puzzle part of the current shape, a hint image and a completion image from the
 * answer camera, then shows, fades or removes them as the puzzle state changes. RenderWithShader
 * drives the work: for each part it swaps the main light for the answer light, hides the other
 * parts, and renders two 1024x1024 textures that are joined on a copied material as _MainTex and
 * _AlphaTex. The active part's hint is opaque and the others are at 0.25 alpha.
 * EnableCompleteImage shows the active part's completion image and, on the last part, the
 * next-level button. Hint images are destroyed on reset or on the next render, and completion
 * images only on the next render.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintUiController : MonoBehaviour
{
    [SerializeField]
    private UiController uiController;

    [SerializeField]
    private RawImage hintImage;

    [SerializeField]
    private RawImage completeImage;

    [SerializeField]
    private Button nextLevelButton;

    [SerializeField]
    private Shader answerShader;

    [SerializeField]
    private Material shapeMaterial;

    private Animation completionAnimation;

    private Animation completionAnimationGlow;

    private List<RawImage> completeImages = new List<RawImage>();

    private List<RawImage> hintImages;

    private Color shapeOriginalColor;

    private LevityInitialiser LevityInitialiser => (LevityInitialiser)this.uiController.Initialiser;

    private PuzzleStateMachine stateMachine => this.LevityInitialiser.StateMachineManager;

    private AnswerCameraController answerCameraController => this.LevityInitialiser.AnswerCameraManager;

    private LevelManager levelManager => this.LevityInitialiser.LevelManager;

    private ShapeController shapeController => this.LevityInitialiser.ShapeManager;

    private Camera answerCamera => this.answerCameraController.answerCamera.answerCameraCamera;

    private Light mainLight => this.stateMachine.cameraControl.cameraLight;

    private Light answerLight => this.answerCameraController.answerCamera.answerCameraLight;

    private GameObject alphaPlane => this.answerCameraController.answerCamera.alphaPlane;

    private void Start()
    {
        this.shapeOriginalColor = this.shapeMaterial.color;
        this.nextLevelButton.onClick.AddListener(this.StartNextLevel);
        this.EnableCompleteImage(false);
    }

    public void EnableCompleteImage(bool enable)
    {
        int count = this.completeImages.Count;
        for (int i = 0; i < count; i++)
        {
            RawImage rawImage = this.completeImages[i];
            // Only the active part's completion image is shown. For example, with 3 parts and
            // active index 1, only image 1 is turned on.
            if (i == this.shapeController.activePuzzleIndex)
            {
                // The animations start whenever this runs for a level whose id is not 0, including
                // calls that pass false.
                if (this.levelManager.GetCurrentLevel().levelId != 0)
                {
                    this.completionAnimation = rawImage.GetComponent<Animation>();
                    this.completionAnimation.Play();
                    // The glow animation is taken from the first child of the active part's
                    // completion image, so that child must exist and carry an Animation.
                    this.completionAnimationGlow = rawImage.gameObject.transform.GetChild(0).GetComponent<Animation>();
                    this.completionAnimationGlow.Play();
                }

                rawImage.gameObject.SetActive(enable);
            }

            // Hiding applies to every completion image, not only the active one.
            if (!enable)
            {
                rawImage.gameObject.SetActive(enable);
            }
        }

        if (!enable)
        {
            this.completeImage.gameObject.SetActive(enable);
            this.nextLevelButton.gameObject.SetActive(enable);
        }

        // The button follows the flag only when the last part is active. With 3 images and active
        // index 2, passing true shows it; with index 1 it is left as it was.
        if (this.shapeController.activePuzzleIndex == count - 1)
        {
            this.nextLevelButton.gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// Each call allocates a new 1024x1024 texture; DestroyImage releases it with its image.
    /// </summary>
    private RenderTexture CreateRenderTexture()
    {
        RenderTextureDescriptor descriptor = new RenderTextureDescriptor(1024, 1024);
        return new RenderTexture(descriptor);
    }

    private RawImage CreateRawImageInstance(RawImage rawImage, RenderTexture renderTexture)
    {
        // The clone takes the template's active state, and parenting it under the template's
        // parent puts it in the same UI layout.
        RawImage rawImageInstance = Instantiate(rawImage);
        rawImageInstance.rectTransform.SetParent(rawImage.transform.parent);
        rawImageInstance.texture = renderTexture;
        return rawImageInstance;
    }

    private RawImage RenderHintImage()
    {
        // The first pass runs with the alpha plane shown in white, and every object is drawn with
        // answerShader, because an empty replacement tag applies the shader to all objects.
        this.alphaPlane.SetActive(true);
        Material alphaMaterial = this.alphaPlane.GetComponent<MeshRenderer>().material;
        Color alphaOriginalColor = alphaMaterial.color;

        alphaMaterial.color = Color.white;
        RenderTexture outLineRenderTexture = this.CreateRenderTexture();

        RawImage outLineRawImageInstance = this.CreateRawImageInstance(this.hintImage, outLineRenderTexture);
        this.answerCamera.targetTexture = outLineRenderTexture;
        this.answerCamera.RenderWithShader(this.answerShader, string.Empty);

        // The second pass is a normal render with the plane hidden. It becomes the alpha texture.
        this.alphaPlane.SetActive(false);

        RenderTexture alphaRenderTexture = this.CreateRenderTexture();
        RawImage alphaRawImageInstance = this.CreateRawImageInstance(hintImage, alphaRenderTexture);
        this.answerCamera.targetTexture = alphaRenderTexture;
        this.answerCamera.Render();

        // The plane's colour is restored before returning, so each call leaves the plane as it
        // found it, except that the plane stays hidden.
        alphaMaterial.color = alphaOriginalColor;

        // Each image gets its own material copy, so the per-part alpha changes made later don't
        // spread to other images. DestroyImage releases this copy.
        Material finalRenderMaterial = Instantiate(outLineRawImageInstance.material);

        finalRenderMaterial.SetTexture("_MainTex", outLineRenderTexture);
        finalRenderMaterial.SetTexture("_AlphaTex", alphaRenderTexture);

        outLineRawImageInstance.material = finalRenderMaterial;

        // The alpha clone only existed to hold its render texture. That texture stays reachable
        // through _AlphaTex after the clone's object is gone.
        DestroyImmediate(alphaRawImageInstance.gameObject);

        outLineRawImageInstance.gameObject.SetActive(false);

        // A hint starts hidden and is shown only when the current level allows hints.
        if (!this.LevityInitialiser.LevelManager.GetCurrentLevel().doNotDisplayHint)
        {
            outLineRawImageInstance.gameObject.SetActive(true);
        }

        return outLineRawImageInstance;
    }

    private RawImage RenderCommpleteImage()
    {
        this.alphaPlane.SetActive(true);
        Material alphaMaterial = this.alphaPlane.GetComponent<MeshRenderer>().material;
        Color alphaOriginalColor = alphaMaterial.color;

        alphaMaterial.color = Color.white;
        RenderTexture outLineRenderTexture = this.CreateRenderTexture();

        RawImage outLineRawImageInstance = this.CreateRawImageInstance(this.completeImage, outLineRenderTexture);
        this.answerCamera.targetTexture = outLineRenderTexture;
        this.answerCamera.RenderWithShader(this.answerShader, string.Empty);

        this.alphaPlane.SetActive(false);


        RenderTexture alphaRenderTexture = this.CreateRenderTexture();
        RawImage alphaRawImageInstance =
            this.CreateRawImageInstance(this.hintImage, alphaRenderTexture);  // Hint image used as it is only to get rid of backdrop.
        this.answerCamera.targetTexture = alphaRenderTexture;
        this.answerCamera.Render();

        alphaMaterial.color = alphaOriginalColor;

        Material finalRenderMaterial = Instantiate(outLineRawImageInstance.material);

        finalRenderMaterial.SetTexture("_MainTex", outLineRenderTexture);
        finalRenderMaterial.SetTexture("_AlphaTex", alphaRenderTexture);

        outLineRawImageInstance.material = finalRenderMaterial;

        DestroyImmediate(alphaRawImageInstance.gameObject);

        // Completion images start hidden until EnableCompleteImage turns on the active one.
        outLineRawImageInstance.gameObject.SetActive(false);

        return outLineRawImageInstance;
    }

    public void RenderWithShader()
    {
        // The template is activated so the hint clones made from it start active. It is hidden
        // again at the end.
        this.hintImage.gameObject.SetActive(true);

        // Hint images left by a level rendered again without a reset go too.
        this.hintImages?.ForEach(this.DestroyImage);
        this.hintImages = new List<RawImage>();
        // The previous level's completion images stay shown until this next level is rendered.
        this.completeImages.ForEach(this.DestroyImage);
        this.completeImages = new List<RawImage>();

        for (int i = 0; i < this.shapeController.shape.puzzleCount; i++)
        {
            // The lights are swapped around each part's renders and put back before the next step,
            // so the scene is lit normally outside the loop.
            this.mainLight.enabled = false;
            this.answerLight.enabled = true;

            // Only part i is visible during its two renders. EnableAllPuzzleParts restores the
            // others before the next iteration.
            this.shapeController.shape.DisableOtherPuzzleParts(i);

            RawImage hintImage = this.RenderHintImage();
            RawImage completeImage = this.RenderCommpleteImage();

            this.mainLight.enabled = true;
            this.answerLight.enabled = false;

            // This uses the same alpha rule as ChangeActivePuzzleImage. The RGB comes from the
            // image's own colour and only the material alpha differs.
            if (i != this.shapeController.activePuzzleIndex)
            {
                hintImage.material.color =
                    new Color(hintImage.color.r, hintImage.color.g, hintImage.color.b, 0.25f);
            }
            else
            {
                hintImage.material.color = new Color(hintImage.color.r, hintImage.color.g, hintImage.color.b, 1);
            }

            this.hintImages.Add(hintImage);
            this.completeImages.Add(completeImage);

            this.shapeController.shape.EnableAllPuzzleParts();
        }

        this.hintImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only hint images are destroyed here; the completion images are destroyed on the next
    /// RenderWithShader.
    /// </summary>
    public void ResetLevityLevel()
    {
        foreach (var image in this.hintImages)
        {
            this.DestroyImage(image);
        }

        // The list object is kept, so RenderWithShader finds it empty and has nothing more to
        // destroy.
        this.hintImages.Clear();
    }

    /// <summary>
    /// Destroys a rendered image with its material copy and both of its render textures.
    /// </summary>
    private void DestroyImage(RawImage image)
    {
        // The alpha texture is reachable only through the material, so it is read before the
        // material is destroyed.
        Destroy(image.material.GetTexture("_AlphaTex"));
        Destroy(image.texture);
        Destroy(image.material);
        Destroy(image.gameObject);
    }

    /// <summary>
    /// Reapplies the alpha rule after activePuzzleIndex changes. For example, if the active part
    /// moves from 0 to 2, image 0 drops to 0.25 and image 2 rises to 1.
    /// </summary>
    public void ChangeActivePuzzleImage()
    {
        for (int i = 0; i < this.hintImages.Count; i++)
        {
            RawImage hintImage = this.hintImages[i];
            if (i != this.shapeController.activePuzzleIndex)
            {
                hintImage.material.color =
                    new Color(hintImage.color.r, hintImage.color.g, hintImage.color.b, 0.25f);
            }
            else
            {
                hintImage.material.color = new Color(hintImage.color.r, hintImage.color.g, hintImage.color.b, 1);
            }
        }
    }

    public void StartNextLevel()
    {
        this.stateMachine.StartNextLevel();

        // The completion UI is hidden after the state machine has moved on to the next level.
        this.EnableCompleteImage(false);
    }
}
