// Stands in for an outside library imported by UI.InternationalOverlay. The scripts import the namespace SEnd but use nothing from it, so it only has
// to exist; a namespace is seen from another assembly only through a type in it, hence the marker.
namespace SEnd
{
	internal static class NamespaceMarker
	{
	}
}
