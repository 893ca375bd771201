using System;
using UnityEngine;

namespace DallaVo.AssetManagement {
    /// <summary>
    /// Clones named prefabs and completes the operation with the clone's component at once.
    /// </summary>
    public class AssetManager {
        //  Where a clone is parented.
        public interface IHandle {
            Transform transform { get; }
        }

        public void CloneAsset<TComponent>(string assetName, IAsynchronousOperation<TComponent> operation, IHandle parentHandle = null, Action<float> onProgress = null, bool instantiateInWorldSpace = false) where TComponent : Component {
            GameObject asset = Resources.Load<GameObject>(assetName);
            if (asset == null) {
                operation.OnException(new ArgumentException("No asset named " + assetName));
                return;
            }
            GameObject clone = parentHandle == null
                ? UnityEngine.Object.Instantiate(asset)
                : UnityEngine.Object.Instantiate(asset, parentHandle.transform, instantiateInWorldSpace);
            TComponent component = clone.GetComponent<TComponent>();
            if (component == null) {
                UnityEngine.Object.Destroy(clone);
                operation.OnException(new ArgumentException(assetName + " has no " + typeof(TComponent).Name));
                return;
            }
            onProgress?.Invoke(1f);
            operation.OnComplete(component);
        }
    }
}
