/*
 * Camera access: current rotation, position and field of view, copying settings from another
 * Camera, and conversions between world, local, screen and viewport space.
 */
using DallaVo.Pattern;
using DallaVo.Maths;
using UnityEngine;

namespace DallaVo.CameraManagement {
    public interface ICameraProxy : DallaVo.Pattern.IProxy {
        Quaternion cameraRotation { get; }
        Vector3 cameraPosition { get; }
        Angle cameraFieldOfView { get; }

        void CopyFromCamera(Camera otherCamera);

        Vector3 WorldToViewportPoint(Vector3 worldSpace);
        Vector3 ViewportToWorldPoint(Vector3 viewportSpace);

        Vector3 WorldSpaceToLocalSpace(Vector3 worldSpace);
        Vector3 LocalSpaceToWorldSpace(Vector3 localSpace);
        Vector3 WorldSpaceToScreenSpace(Vector3 worldSpace);
        Vector3 ScreenSpaceToWorldSpace(Vector3 screenSpace);

        /// <summary>
        /// These Normal overloads convert directions between world and local space, beside the
        /// Vector3 point overloads.
        /// </summary>
        Normal WorldSpaceToLocalSpace(Normal worldSpace);
        Normal LocalSpaceToWorldSpace(Normal localSpace);
        Ray ScreenPointToRay(Vector2 screenSpace);
    }
}
