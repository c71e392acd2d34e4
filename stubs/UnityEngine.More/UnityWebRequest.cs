// Stands in for Unity's UnityEngine.Networking. src/ imports the namespace but makes its server requests
// through WWW (see WWW.cs and ServerStandIn.cs), so the request class here carries nothing.
namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
	}
}
