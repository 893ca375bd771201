using DallaVo.Utilities;

namespace DallaVo.Timing
{
	public interface IMonotonicTimeSynchronisation
	{
		/// <summary>
		/// Returned as MonotonicTime from DallaVo.Utilities, not as a DateTime.
		/// </summary>
		MonotonicTime synchronisedMonotonicNow { get; }
	}
}
