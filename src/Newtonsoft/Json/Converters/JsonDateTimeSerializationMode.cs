/*
 * Chooses how a DateTime's kind is treated: local, UTC, unspecified, or round-tripped.
 */
namespace Newtonsoft.Json.Converters
{
  public enum JsonDateTimeSerializationMode
  {
    Local,
    Utc,
    Unspecified,
    RoundtripKind,
  }
}
