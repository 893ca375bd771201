using DallaVo.DataManagement;
using UnityEngine;

/// <summary>
/// This DataStorage class stores level data.
/// </summary>
public class LevelData : DataStorage
{
}
