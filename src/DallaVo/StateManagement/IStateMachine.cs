/*
 * Re-declares RequestState with a TState parameter and RenderGui with new, and adds a
 * pending-state flag and a TState-returning Update.
 */
namespace DallaVo.StateManagement
{
	using System;

	public interface IStateMachine<TState> : IStateMachine, IDisposable
	{
		new void RequestState(TState newState);

		bool hasPendingState { get; }

		TState Update();
		new void RenderGui();
	}
}
