/*
 * Fixed-point values that can convert to float or double.
 */
namespace DallaVo.Maths {
    public interface IFixedPoint {
        float ToFloat();
        double ToDouble();
    }
}
