// Stands in for DOTween (tweening library). The scripts import the namespace DG.Tweening but use nothing from it, so it only has
// to exist; a namespace is seen from another assembly only through a type in it, hence the marker.
namespace DG.Tweening
{
	internal static class NamespaceMarker
	{
	}
}
