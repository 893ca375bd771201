/*
 * Stores the current level and the highest level reached as integers in PlayerPreferences under
 * two keys. Each access goes through PlayerPreferences and nothing is cached here. The
 * highest-level setter only raises the stored value. The first read of the highest level seeds it
 * from the current level. Increment and decrement go through the current-level property, so each
 * change is written at once.
 */
using DallaVo.Utilities;

public class Profile : DallaVo.Manager
{

    private const string levelString = "currentLevel";
    private const string highestLevelString = "highestLevel";
    public int currentLevel
    {
        get
        {
            if(PlayerPreferences.HasKey(levelString))
            {
                return PlayerPreferences.GetInt(levelString);
            }
            return 0;
        }
        set
        {
            PlayerPreferences.SetInt(levelString, value);
        }
    }

    public int highestLevelReached
    {
        get
        {
            if(PlayerPreferences.HasKey(highestLevelString))
            {
                return PlayerPreferences.GetInt(highestLevelString);
            }
            else
            {
                // The key is missing on first read, so it is seeded with the current level, giving
                // later reads and the setter's comparison a stored value.
                PlayerPreferences.SetInt(highestLevelString, currentLevel);
                return currentLevel;
            }
        }
        set
        {
            // The comparison reads the getter, which may seed the key first; with 5 stored,
            // setting 3 leaves 5.
            if(value > highestLevelReached)
            {
                PlayerPreferences.SetInt(highestLevelString, value);
            }
        }
    }

    public bool IsCurrentLevelHighestReached()
    {
        if (highestLevelReached == currentLevel)
        {
            return true;
        }
        else return false;
    }

    public void IncrementCurrentLevel()
    {
        currentLevel++;
    }

    public void DecreaseCurrentLevel()
    {
        // There is no lower bound, so decreasing from 0 stores -1.
        currentLevel--;
    }
}
