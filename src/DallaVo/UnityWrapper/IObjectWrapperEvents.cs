/*
 * Declares per-object async executors, queries and changes to registration for each UpdateType,
 * and three update callbacks that each return an UpdateState.
 */
using DallaVo.Execution;

namespace DallaVo.UnityWrapper
{
	public interface IObjectWrapperEvents
	{
		AsyncExecutorCollection AsynchronousExecutors { get; }

		void ResetLevityLevel();

		bool IsRegisteredForUpdate(UpdateType updateType);
		void RegisterForUpdate(UpdateType updateType);
		void UnregisterForUpdate(UpdateType updateType);

		UpdateState OnUpdate();
		UpdateState OnLateUpdate();
		UpdateState OnFixedUpdate();
	}
}
