/*
 * Shows the tutorial prompt for the current level and handles the prompt's close button.
 * ChangeFtueState picks the text from the loaded shape and the current level, both read through
 * the UI controller's initialiser. Closing hands off to the UI controller and starts the next
 * level when no shape is loaded.
 */
using com.fenvilor.levity;
using UnityEngine;
using UnityEngine.UI;

public class FtueUiController : MonoBehaviour {
	[SerializeField]
	private UiController uiController;
	[SerializeField]
	private Text ftueText;
	[SerializeField]
	private Button closeButton;
	private const string oneFingerRotateText = "Swipe to find the circle";
	private const string zoomText = "Zoom to find the square";
	private const string freeText = "Swipe. Rotate. Pinch. Zoom.";
	private const string tapText = "Tap to continue";
	private const string partText = "This puzzle has two stages";

	private LevityInitialiser LevityInitialiser {
		get {
			return (LevityInitialiser)uiController.Initialiser;
		}
	}

	private LevelManager LevelManager {
		get {
			return this.LevityInitialiser.LevelManager;
		}
	}

	private ShapeController ShapeController {
		get {
			return this.LevityInitialiser.ShapeManager;
		}
	}

	private Similarity.Shape shape {
		get {
			return this.ShapeController.shape;
		}
	}

    void Start() {
		closeButton.onClick.AddListener(CloseFtue);
	}

	public void ChangeFtueState() {
		ftueText.text = FindCorrectText();
	}

	/// <summary>
	/// Checks run in order. A missing shape wins over everything, and a parts level shows the
	/// two-stage text even for level ids 1 to 3. Any other level gets an empty string.
	/// </summary>
	private string FindCorrectText() {
		if (this.shape == null) {
			return tapText;
		}
		if (this.LevelManager.GetCurrentLevel().useParts) {
			return partText;
		}
		if (this.LevelManager.GetCurrentLevel().levelId == 1) {
			return oneFingerRotateText;
		}
		if (this.LevelManager.GetCurrentLevel().levelId == 2) {
			return zoomText;
		}
		if (this.LevelManager.GetCurrentLevel().levelId == 3) {
			return freeText;
		}
		return string.Empty;
	}

	private void CloseFtue() {
		uiController.CloseFtue();
		// This is the same null-shape case that showed "Tap to continue", so closing the prompt
		// advances to the next level.
		if (this.shape == null) {
			uiController.hintUiController.StartNextLevel();
		}
	}
}
