/*
 * Delegate signature for CollectionChanged handlers taking a sender and event args.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
