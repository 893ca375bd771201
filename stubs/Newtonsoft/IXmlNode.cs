// Json.NET-for-Unity type that the NuGet package of Json.NET does not carry: named in signatures only.
namespace Newtonsoft.Json.Converters
{
    internal interface IXmlNode { }
}
