// Stands in for ZFBrowser (embedded web browser plugin). The scripts import the namespace ZFBrowser but use nothing from it, so it only has
// to exist; a namespace is seen from another assembly only through a type in it, hence the marker.
namespace ZFBrowser
{
	internal static class NamespaceMarker
	{
	}
}
