// Stands in for an outside library imported by InternationalInboxScreen. The scripts import the namespace Founders but use nothing from it, so it only has
// to exist; a namespace is seen from another assembly only through a type in it, hence the marker.
namespace Founders
{
	internal static class NamespaceMarker
	{
	}
}
