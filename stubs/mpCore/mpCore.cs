// Stands in for an outside library imported by UI.InternationalOverlay. The scripts import the namespace mpCore but use nothing from it, so it only has
// to exist; a namespace is seen from another assembly only through a type in it, hence the marker.
namespace mpCore
{
	internal static class NamespaceMarker
	{
	}
}
