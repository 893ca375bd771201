/*
 * Three timer states: updating, restarting, or finished.
 */
namespace DallaVo.Timing.Timer
{
	public enum TimerState
	{
		Updating,
		Restarting,
		Finished
	}
}
