/*
 * How a schema id is filled in when none is set: not at all, type name, or assembly-qualified
 * name.
 */
namespace Newtonsoft.Json.Schema
{
  public enum UndefinedSchemaIdHandling
  {
    None,
    UseTypeName,
    UseAssemblyQualifiedName,
  }
}
