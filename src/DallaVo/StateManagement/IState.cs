/*
 * Declares a disposable state with enter, update, GUI and exit hooks, where Update returns an
 * IState.
 */
namespace DallaVo.StateManagement
{
	using System;

	public interface IState : IDisposable
	{
		bool canBeInterruptedExternally { get; }

		void Enter();
		IState Update();
		void RenderGui();
		void Exit();
	}
}
