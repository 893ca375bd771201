/*
 * Maps a Type to the JsonContract describing how it is serialized.
 */
namespace Newtonsoft.Json.Serialization
{
  using System;

  public interface IContractResolver
  {
    JsonContract ResolveContract(Type type);
  }
}
