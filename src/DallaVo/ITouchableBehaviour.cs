/*
 * Touch callbacks, with or without a TouchableBehaviourData argument.
 */
namespace DallaVo {
    public interface ITouchableBehaviour {
        void OnTouched();
    }

    public interface ITouchableBehaviourExtended {
        void OnTouched(TouchableBehaviourData data);
    }
}
