/*
 * Delegate signature for PropertyChanging handlers taking a sender and event args.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
