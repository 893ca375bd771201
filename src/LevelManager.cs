using DallaVo;
using UnityEngine;

/// <summary>
/// This class is used to manage all levels within the game.
/// This class can be used to increment a level, find out which level is active as well as reseting levels.
/// </summary>
public class LevelManager : Manager
{
    private float timeTakenForCurrentLevel = 0.0f;

    Profile profile => this.LevityInitialiser.Profile;

    private LevityInitialiser LevityInitialiser => (LevityInitialiser)this.Initialiser;

    private DataManager DataManager => this.LevityInitialiser.DataManager;

    private DebrisGenerator DebrisGenerator => this.LevityInitialiser.DebrisManager;

    private ShapeController ShapeController => this.LevityInitialiser.ShapeManager;

    private AnswerCameraController AnswerCameraController => this.LevityInitialiser.AnswerCameraManager;

    private HintUiController hintUiController => this.LevityInitialiser.UiManager.uiController.hintUiController;

    private int currentLevel
    {
        get
        {
            return this.profile.currentLevel;
        }

        set
        {
            this.profile.currentLevel = value;
        }
    }

    public DataStorageLevel GetCurrentLevel()
    {
        foreach (var item in this.DataManager.levelList)
        {
            if (item.levelId == this.currentLevel)
            {
                return item;
            }
        }

        // An unknown level id falls back to level 0 and the first list entry; the list must not be
        // empty.
        this.currentLevel = 0;
        return this.DataManager.levelList[0];
    }

    public void IncrementCurrentLevel(bool enableImage = true)
    {
        // increment level
        this.hintUiController.EnableCompleteImage(enableImage);
        // Defaults to 1 when no previous level has been saved.
        int previousLevel = 1;

        if (DallaVo.Utilities.PlayerPreferences.HasKey("previousLevel"))
        {
            previousLevel = DallaVo.Utilities.PlayerPreferences.GetInt("previousLevel");
        }

        this.ResetLevityLevel();

        // Level 0 means a return to the start, so play resumes at the saved previous level instead
        // of advancing.
        if (this.currentLevel == 0)
        {
            this.currentLevel = previousLevel;
        }
        else
        {
            this.currentLevel++;

            if (this.currentLevel > this.profile.highestLevelReached)
            {
                this.profile.highestLevelReached = this.currentLevel;
            }

            if (enableImage)
            {
                // Analytics - Complete Image
                this.Trigger(new NotificationLevelComplete(this.currentLevel - 1, this.timeTakenForCurrentLevel, 10));
            }
        }

        // Saved after the change so the next return from level 0 resumes here.
        DallaVo.Utilities.PlayerPreferences.SetInt("previousLevel", this.currentLevel);

        // cleanup temp data
        this.ShapeController.activePuzzleIndex = 0;
        this.timeTakenForCurrentLevel = 0.0f;
    }

    public void DecreaseCurrentLevel(bool enableImage = true)
    {
        // decrement level
        this.currentLevel--;

        // Level 0 returns to the saved level, so it is never saved as that level itself.
        if (this.currentLevel > 0)
        {
            DallaVo.Utilities.PlayerPreferences.SetInt("previousLevel", this.currentLevel);
        }

        this.ResetLevityLevel();

        this.hintUiController.EnableCompleteImage(enableImage);

        this.ShapeController.activePuzzleIndex = 0;
        this.timeTakenForCurrentLevel = 0.0f;
    }

    void Update()
    {
        // Timer runs every frame and is zeroed only when the level changes.
        this.timeTakenForCurrentLevel += Time.deltaTime;
    }

    public void SetCurrentLevelComplete()
    {
        // data storage level find out which one this is...
        DataStorageLevel dataStorageLevel = this.GetCurrentLevel();
        dataStorageLevel.SetCompleted(true);
    }

    public void ReturnToFirstLevel()
    {
        this.currentLevel = 0;
    }

    private void ResetLevityLevel()
    {
        // ensure that the hints ui is set back up
        this.hintUiController.ResetLevityLevel();

        // ensure that all debris is reset
        this.DebrisGenerator.ResetLevityLevel();

        // ensure that the shape is reset
        this.ShapeController.ResetLevityLevel();
    }
}
