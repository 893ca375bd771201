/*
 * On a self-referencing loop: throw, skip the reference, or serialize it anyway.
 */
namespace Newtonsoft.Json
{
  public enum ReferenceLoopHandling
  {
    Error,
    Ignore,
    Serialize,
  }
}
