/*
 * Whether null-valued members are included or skipped.
 */
namespace Newtonsoft.Json
{
  public enum NullValueHandling
  {
    Include,
    Ignore,
  }
}
