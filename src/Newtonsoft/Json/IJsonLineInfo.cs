/*
 * Reports the line and position of the current JSON token when HasLineInfo is true.
 */
namespace Newtonsoft.Json
{
  public interface IJsonLineInfo
  {
    bool HasLineInfo();

    int LineNumber { get; }

    int LinePosition { get; }
  }
}
