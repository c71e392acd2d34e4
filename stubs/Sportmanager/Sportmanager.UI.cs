// Stands in for an outside library imported by SeController.Controls. The scripts import the namespaces
// Sportmanager and Sportmanager.UI but use nothing from them, so they only have to exist; a
// namespace is seen from another assembly only through a type in it, hence the marker.
namespace Sportmanager.UI
{
	internal static class NamespaceMarker
	{
	}
}
