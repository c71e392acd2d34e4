// Stands in for Smart Localization (localisation plugin). The scripts import the namespace SmartLocalization but use nothing from it, so it only has
// to exist; a namespace is seen from another assembly only through a type in it, hence the marker.
namespace SmartLocalization
{
	internal static class NamespaceMarker
	{
	}
}
