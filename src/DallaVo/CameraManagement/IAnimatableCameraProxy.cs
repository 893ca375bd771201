/*
 * Contract for a camera proxy whose animator controller can be assigned and then driven by
 * integer-identified triggers and int, float or bool parameters.
 */
using DallaVo.Pattern;
using DallaVo.Maths;
using UnityEngine;

namespace DallaVo.CameraManagement {
    public interface IAnimatableCameraProxy : DallaVo.Pattern.IProxy {
        RuntimeAnimatorController runtimeAnimatorController { set; }

        void SetAnimationTrigger(int id);
        void SetAnimationValue(int id, int value);
        void SetAnimationValue(int id, float value);
        void SetAnimationValue(int id, bool value);
    }
}
