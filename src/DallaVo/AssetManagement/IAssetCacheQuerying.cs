using System;
using UnityEngine;
using DallaVo.Hierarchy;

namespace DallaVo.AssetManagement {
    /// <summary>
    /// Lookups go by name, and the Get methods return the first match, so several cached assets may
    /// share a name. Use the Try methods when the asset may be absent; their bool reports whether
    /// one was found.
    /// </summary>
    public interface IAssetCacheQuerying {
        //  Query a cache to see if it contains an asset.
        bool Contains(string assetName);
        //  Get the first cached an asset that matches the name.
        //  NOTE: To obtain a cached asset the Cache(assetName, asset) API must be used first.
        TAsset GetAsset<TAsset>(string assetName) where TAsset: UnityEngine.Object;
        //  Try to get the cached asset that matches the name.
        bool TryGetAsset<TAsset>(string assetName, out TAsset asset) where TAsset : UnityEngine.Object;
        //  Get the first component of a cached asset with a specific name.
        //  NOTE: To obtain a cached asset the Cache(assetName, asset) API must be used first.
        //  NOTE: The asset must be a game object for this API to succeed.
        TComponent GetComponent<TComponent>(string assetName) where TComponent: UnityEngine.Component;
        //  Try to get the first component from a cached asset with a specific name.
        //  NOTE: To obtain a cached asset the Cache(assetName, asset) API must be used first.
        //  NOTE: The asset must be a game object for this API to succeed.
        bool TryGetComponent<TComponent>(string assetName, out TComponent component) where TComponent : UnityEngine.Component;
    }
}
