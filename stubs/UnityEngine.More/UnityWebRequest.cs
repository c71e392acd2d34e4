// Stands in for Unity's UnityEngine.Networking. src/ imports the namespace but makes its server requests
// through WWW (see WWW.cs and ServerStandIn.cs), so it only has to exist; a namespace is seen from
// another assembly only through a type in it, hence the marker.
namespace UnityEngine.Networking
{
	internal static class NamespaceMarker
	{
	}
}
