using UnityEngine;

namespace DallaVo {
    /// <summary>
    /// The framework's base for every script it hosts.
    /// </summary>
    public class UnityBehaviour : MonoBehaviour {
    }
}
