/*
 * Internal behaviour events that add an application-quit hook to the wrapper events.
 */
namespace DallaVo.UnityWrapper
{
	internal interface IBehaviourEvents : IBehaviourWrapperEvents
	{
		void OnApplicationQuit();
	}
}
