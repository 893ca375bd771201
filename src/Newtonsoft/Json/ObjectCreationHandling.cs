/*
 * Whether deserialization reuses existing objects, replaces them, or decides automatically.
 */
namespace Newtonsoft.Json
{
  public enum ObjectCreationHandling
  {
    Auto,
    Reuse,
    Replace,
  }
}
