/*
 * Member requirement level: optional, present but nullable, or present and non-null.
 */
namespace Newtonsoft.Json
{
  public enum Required
  {
    Default,
    AllowNull,
    Always,
  }
}
