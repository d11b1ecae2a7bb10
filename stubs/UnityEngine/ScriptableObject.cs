// Stand-in for the Unity engine: a data asset object.
namespace UnityEngine
{
	public class ScriptableObject
	{
	}
}
