/*
 * Flags for members holding default values; IgnoreAndPopulate combines both bits, giving 3.
 */
namespace Newtonsoft.Json
{
  using System;

  [Flags]
  public enum DefaultValueHandling
  {
    Include = 0,
    Ignore = 1,
    Populate = 2,
    IgnoreAndPopulate = Populate | Ignore,
  }
}
