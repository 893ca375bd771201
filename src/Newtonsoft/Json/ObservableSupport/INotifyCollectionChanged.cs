/*
 * Exposes a CollectionChanged event for observers of a collection's changes.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public interface INotifyCollectionChanged
	{
		event NotifyCollectionChangedEventHandler CollectionChanged;
	}
}
