/*
 * Flags for emitting type names; All is Objects | Arrays, giving 3, and does not include Auto,
 * which is 4.
 */
using System;

namespace Newtonsoft.Json
{
  [Flags]
  public enum TypeNameHandling
  {
    None = 0,
    Objects = 1,
    Arrays = 2,
    Auto = 4,
    All = Objects | Arrays,
  }
}
