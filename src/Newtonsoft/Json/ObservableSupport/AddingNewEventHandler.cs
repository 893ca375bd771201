/*
 * Delegate signature for handlers that receive a sender and AddingNewEventArgs.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
