using System.Collections.Generic;
using DallaVo;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds the level list, read from the levels data file when the scene loads.
/// </summary>
public class DataManager : Manager
{
    public List<DataStorageLevel> levelList;

    public override void OnLoadSceneAssets(AssetManagement.AssetManager.IHandle parentHandle)
    {
        base.OnLoadSceneAssets(parentHandle);
        levelList = JsonConvert.DeserializeObject<List<DataStorageLevel>>(Resources.Load<TextAsset>("levels").text);
    }
}
