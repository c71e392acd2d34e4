// Stands in for the UI effects package (Coffee.UIEffects). src/ imports the namespace but asks nothing of
// it, so it only has to exist; a namespace is seen from another assembly only through a type in it,
// hence the marker.
namespace Coffee.UIEffects
{
	internal static class NamespaceMarker
	{
	}
}
