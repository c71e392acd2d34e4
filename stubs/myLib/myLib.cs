// Stands in for an outside library imported by SeController.Overlay. The scripts import the namespace myLib but use nothing from it, so it only has
// to exist; a namespace is seen from another assembly only through a type in it, hence the marker.
namespace myLib
{
	internal static class NamespaceMarker
	{
	}
}
