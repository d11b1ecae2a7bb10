// Stand-in for DOTween: a Sequence, a timeline that plays the tweens put into it at their places.
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		readonly List<Tween> children = new List<Tween>();
		float localTime;
		int appliedLoop = -1;

		internal Sequence()
		{
			easeType = Ease.Linear;
		}

		// The tween starts at atPosition (plus its own delay) on this sequence's timeline.
		public Sequence Insert(float atPosition, Tween t)
		{
			t.sequenceParent = this;
			t.sequencedPosition = atPosition;
			t.autoKill = false;
			t.isPlaying = true;
			children.Add(t);
			float end = atPosition + t.delay + t.FullDuration;
			if (end > duration)
			{
				duration = end;
			}
			return this;
		}

		internal override void Startup()
		{
		}

		internal override void ApplyAt(int loopIndex, float loopPosition)
		{
			bool backwards = loopType == LoopType.Yoyo && loopIndex % 2 == 1;
			float local = backwards ? duration - loopPosition : loopPosition;
			if (appliedLoop >= 0 && loopIndex != appliedLoop && loopType != LoopType.Yoyo)
			{
				// A new Restart loop starts the nested tweens over.
				RewindChildren();
			}
			appliedLoop = loopIndex;

			bool forward = local >= localTime;
			localTime = local;
			if (forward)
			{
				for (int i = 0; i < children.Count; i++)
				{
					Place(children[i], local);
				}
			}
			else
			{
				for (int i = children.Count - 1; i >= 0; i--)
				{
					Place(children[i], local);
				}
			}
		}

		static void Place(Tween child, float local)
		{
			if (!child.active)
			{
				return;
			}
			float childTime = local - child.sequencedPosition - child.delay;
			if (childTime >= 0f)
			{
				child.GotoPosition(childTime);
			}
			else if (child.startupDone && child.position > 0f)
			{
				// Going back past its start leaves it at its start values.
				child.GotoPosition(0f);
			}
		}

		void RewindChildren()
		{
			for (int i = children.Count - 1; i >= 0; i--)
			{
				children[i].Rewind(false);
			}
			localTime = 0f;
		}

		internal override void RewindValues()
		{
			RewindChildren();
			appliedLoop = -1;
		}
	}
}
