using System;

namespace DallaVo.Helper {
    /// <summary>
    /// Being IDisposable, a using block can bound the scope being measured.
    /// </summary>
    public interface IPerformanceCounterHandle : IHandle, IDisposable {
        //  Name (including full parent hierarchy) of the counter.
        string fullName { get; }

        //  Duration since the counter was created.
        TimeSpan duration { get; }
    }
}
