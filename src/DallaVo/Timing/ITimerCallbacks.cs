/*
 * Events raised with the typed timer on expiry or on cancellation.
 */
using System;

namespace DallaVo.Timing
{
	public interface ITimerCallbacks<TTimer> where TTimer : ITimer
	{
		event Action<TTimer> onExpiry;
		event Action<TTimer> onCancel;
	}
}
