/*
 * Comparable time that builds a normalised time from an end and current time.
 */
using System;

using DallaVo.Hierarchy;

namespace DallaVo.Maths {
    public interface IInterpolationTime : IComparable {
        INormalisedTime CreateNormalisedTime(IInterpolationTime endTime, IInterpolationTime currentTime);
    }
}
