// Stand-in for DOTween Pro's DOTweenPath: a component whose object travels through its waypoints as a tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenPath : MonoBehaviour
	{
		// The points to pass, after the object's position when the tween starts.
		public List<Vector3> wps = new List<Vector3>();
		public float duration = 1f;
		public float delay;
		public Ease easeType = Ease.OutQuad;
		public int loops = 1;
		public LoopType loopType = LoopType.Restart;
		// Waypoints in the parent's space rather than the world's.
		public bool isLocal;
		public bool autoPlay = true;
		// The game restarts its paths with DORestart, so a finished path stays until then.
		public bool autoKill;

		// The path's tween, which targets this transform.
		public Tween tween;

		void Awake()
		{
			Transform t = transform;
			Vector3[] points = null;
			float[] lengths = null;
			float total = 0f;
			tween = new Tweener(() =>
			{
				points = new Vector3[wps.Count + 1];
				points[0] = isLocal ? t.localPosition : t.position;
				for (int i = 0; i < wps.Count; i++)
				{
					points[i + 1] = wps[i];
				}
				lengths = new float[points.Length];
				total = 0f;
				for (int i = 1; i < points.Length; i++)
				{
					total += (points[i] - points[i - 1]).magnitude;
					lengths[i] = total;
				}
			}, p =>
			{
				Vector3 at = PointAt(points, lengths, total, p);
				if (isLocal)
				{
					t.localPosition = at;
				}
				else
				{
					t.position = at;
				}
			}, duration);
			tween.target = t;
			tween.delay = delay;
			tween.easeType = easeType;
			tween.loops = loops == 0 ? 1 : loops;
			tween.loopType = loopType;
			tween.autoKill = autoKill;
			tween.isPlaying = autoPlay;
			TweenManager.Add(tween);
		}

		// The point a share p of the way along the broken line, by distance travelled.
		static Vector3 PointAt(Vector3[] points, float[] lengths, float total, float p)
		{
			if (points.Length == 1 || total <= 0f)
			{
				return points[points.Length - 1];
			}
			float distance = Mathf.Clamp01(p) * total;
			for (int i = 1; i < points.Length; i++)
			{
				if (distance <= lengths[i])
				{
					float span = lengths[i] - lengths[i - 1];
					float along = span > 0f ? (distance - lengths[i - 1]) / span : 1f;
					return points[i - 1] + (points[i] - points[i - 1]) * along;
				}
			}
			return points[points.Length - 1];
		}
	}
}
