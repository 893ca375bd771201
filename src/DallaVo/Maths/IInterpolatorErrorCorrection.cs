namespace DallaVo.Maths {
    /// <summary>
    /// Reset records both the interpolated and the corrected data at startTime. Apply then returns
    /// corrected data for each later time.
    /// </summary>
    public interface IInterpolatorErrorCorrection<TTime, TData> where TTime : DallaVo.Maths.IInterpolationTime {
        //  Is the interpolated data corrected? 
        bool isEnabled { get; }

        //  Reset the start time/position of the 'error correction'.
        //  The timeline is expected to be a % between 'startTime' and the 'currentTime' (as provided to Apply()).
        void Reset(TTime startTime, TData interpolatedData, TData correctedData);

        //  Calculate the next error correction data position.
        TData Apply(TTime currentTime, TData currentData);
    }
}
