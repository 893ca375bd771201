namespace DallaVo.Maths {
    // Wrapper of a number to maintain precision.
    public interface ILiteralNumeric<TType> {
        /// <summary>
        /// Exposes the wrapped number in its own type, without any conversion.
        /// </summary>
        TType value { get; }
    }
}
