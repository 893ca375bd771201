/*
 * A handle-derived timer exposing its expiry time, total duration and remaining time.
 */
namespace DallaVo.Timing
{
	using System;

	public interface ITimer : IHandle
	{
		MonotonicTime expiryTime { get; }

		TimeSpan duration { get; }

		TimeSpan timeRemaining { get; }
	}
}
