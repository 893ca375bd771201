/*
 * Adds a spherical way to place the camera: a pivot point, a Normal look direction and a sphere
 * radius, optionally with field of view.
 */
using DallaVo.Pattern;
using DallaVo.Maths;
using UnityEngine;

namespace DallaVo.CameraManagement {
    public interface ISphericalCameraControlProxy : DallaVo.CameraManagement.ICameraControlProxy, DallaVo.CameraManagement.ICameraProxy, DallaVo.Pattern.IProxy {
        void UpdateCamera(Vector3 pivotPosition, Normal lookAtDirection, float sphereRadius);
        void UpdateCamera(Vector3 pivotPosition, Normal lookAtDirection, float sphereRadius, Angle fieldOfview);
    }
}
