// Stand-in for the Unity engine: the UI module's namespace, imported by some scripts that use nothing from it.
namespace UnityEngine.UI
{
	// A namespace reaches another assembly only through a type in it.
	internal static class NamespaceMarker
	{
	}
}
