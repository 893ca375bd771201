// The game's own namespace, which FtueUiController imports.
namespace com.fenvilor.levity
{
}
