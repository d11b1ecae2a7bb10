// Stand-in for DOTween Pro's DOTweenPath: the component whose waypoints a scene sets; no scene data is
// loaded here, so it holds none and moves nothing.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenPath : MonoBehaviour
	{
	}
}
