/*
 * Flags for reference tracking; All combines Objects and Arrays, giving 3.
 */
namespace Newtonsoft.Json
{
  using System;

  [Flags]
  public enum PreserveReferencesHandling
  {
    None = 0,
    Objects = 1,
    Arrays = 2,
    All = Objects | Arrays,
  }
}
