// Stand-in for DOTween: the list of running tweens, advanced by a hidden component on the engine's frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal static class TweenManager
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent runner;

		internal static void Add(Tween t)
		{
			if (runner == null)
			{
				if (!ReferenceEquals(runner, null))
				{
					// The engine was reset and its objects forgotten: so are the tweens that ran on it.
					tweens.Clear();
				}
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
		}

		internal static void Update(float deltaTime)
		{
			// Tweens made during this pass start on the next frame.
			int count = tweens.Count;
			for (int i = 0; i < count; i++)
			{
				Tween t = tweens[i];
				if (!t.active || !t.isPlaying || t.isComplete || t.sequenceParent != null)
				{
					continue;
				}
				// As DOTween's safe mode does, a tween whose target was destroyed is killed.
				Object unityTarget = t.target as Object;
				if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
				{
					t.Kill();
					continue;
				}
				t.Advance(deltaTime);
			}
			tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
		}

		// The running tweens (not those inside a Sequence) that move this target.
		internal static List<Tween> WithTarget(object target)
		{
			List<Tween> found = new List<Tween>();
			for (int i = 0; i < tweens.Count; i++)
			{
				Tween t = tweens[i];
				if (t.active && t.sequenceParent == null && t.target != null && t.target.Equals(target))
				{
					found.Add(t);
				}
			}
			return found;
		}
	}

	internal sealed class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			TweenManager.Update(Time.deltaTime);
		}
	}
}
