/*
 * Whether special metadata properties are read in place or searched for ahead.
 */
namespace Newtonsoft.Json
{
  public enum SpecialPropertyHandling
  {
    Default,
    ReadAhead,
  }
}
