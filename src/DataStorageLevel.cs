/*
 * Holds one level's settings in public fields, which DataManager fills when Json.NET reads the
 * levels file. SetCompleted changes only the completed flag.
 */
using DallaVo.DataManagement;
using UnityEngine;

/// <summary>
/// This DataStorage class stores level data.
/// </summary>
public class DataStorageLevel : DataStorage
{
    public int levelId;
    public int randomSeed;
    public string prefabName;
    public int debrisCount;
    public bool useParts;
    public bool IsFtueLevel;
    public bool displayTextAtLevelEnd;
    public bool openMenuOnCompletion;
    public bool doNotDisplayHint;
    public bool doNotDisplayInGameUi;
    public bool completed;

    public void SetCompleted(bool isCompleted)
    {
        completed = isCompleted;
    }
}
