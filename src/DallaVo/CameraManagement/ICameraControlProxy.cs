/*
 * Extends the camera proxy with calls that set position and rotation, optionally also the field of
 * view as an Angle.
 */
using DallaVo.Pattern;
using DallaVo.Maths;
using UnityEngine;

namespace DallaVo.CameraManagement {
    public interface ICameraControlProxy : DallaVo.CameraManagement.ICameraProxy, DallaVo.Pattern.IProxy {
        void UpdateCamera(Vector3 position, Quaternion rotation);
        void UpdateCamera(Vector3 position, Quaternion rotation, Angle fieldOfView);
    }
}
