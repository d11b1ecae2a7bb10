// Stand-in for the Unity engine: the UI module's namespace, imported by some scripts that use nothing from it.
namespace UnityEngine.UI
{
}
