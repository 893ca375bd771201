/*
 * Adds Awake and OnDestroy hooks and a quitting flag to the object wrapper events.
 */
namespace DallaVo.UnityWrapper
{
	internal interface IBehaviourWrapperEvents : IObjectWrapperEvents
	{
		bool isQuittingApplication { get; }
		void Awake();
		void OnDestroy();
	}
}
