// Json.NET-for-Unity types that the NuGet package of Json.NET does not carry: named in signatures only.
using System;

namespace Newtonsoft.Json.ObservableSupport
{
    public class AddingNewEventArgs : EventArgs { }

    public class NotifyCollectionChangedEventArgs : EventArgs { }

    public class PropertyChangingEventArgs : EventArgs { }
}
