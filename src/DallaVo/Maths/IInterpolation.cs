using System;

using DallaVo.Hierarchy;

namespace DallaVo.Maths {
    /// <summary>
    /// TTime is constrained to IInterpolationTime, which extends IComparable. This lets times be
    /// compared to order data points and find the begin and end of the range.
    /// </summary>
    public interface IInterpolation<TTime, TData> where TTime : DallaVo.Maths.IInterpolationTime {
        TData currentData { get; }

        //  Fired off when the CalculateInterpolatedData() function has completed.
        event Action<TTime, TData> onUpdate;

        // Hard reset of the 'interpolated data' back to an initial position.
        void Reset(TTime time, TData data);

        // Add a 'data point' at a specific time. 
        void AddDataPoint(TTime time, TData data);
        // Soft of the 'error correction' to transition smoothly from existing corrected data to new 'data point' (provided via AddDataPoint()).
        void ResetErrorCorrection(TTime errorCorrectionTime);

        //  Calculate the 'interpolated data' for a specific time within the time range (begin - end).
        void CalculateInterpolatedData(TTime time);
    }
}
