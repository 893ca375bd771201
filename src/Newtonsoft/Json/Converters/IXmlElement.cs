/*
 * XML element node wrapper that can set attribute nodes and resolve namespace prefixes.
 */
namespace Newtonsoft.Json.Converters
{
  internal interface IXmlElement : IXmlNode
  {
    void SetAttributeNode(IXmlNode attribute);

    string GetPrefixOfNamespace(string namespaceURI);
  }
}
