/*
 * Time expressed as a single normalised float value.
 */
namespace DallaVo.Maths {
    public interface INormalisedTime {
        float normalisedValue { get; }
    }
}
