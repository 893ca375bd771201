using UnityEngine;

namespace DallaVo.Maths {
    /// <summary>
    /// Unlike IInterpolation, Interpolate returns the data directly instead of storing it and
    /// raising an event.
    /// </summary>
    public interface IInterpolator<TTime, TData> where TTime : DallaVo.Maths.IInterpolationTime {
        //  Hard reset of the 'interpolated data' back to an initial position.
        void Reset(TTime initialTime, TData initialData);
        // Add a 'data point' at a specific time. 
        void AddDataPoint(TTime time, TData data);

        //  Interpolate the 'interpolated data' for a specific time within the time range (begin - end).
        TData Interpolate(TTime time);
    }
}
