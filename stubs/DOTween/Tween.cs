// Stand-in for DOTween: a tween's timeline (delay, loops, ease, callbacks) and the tweener that sets one value.
using System;

namespace DG.Tweening
{
	public abstract class Tween
	{
		// What the tween moves; DOKill and DOTween.Kill find tweens by it.
		internal object target;

		internal float duration;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease easeType = Ease.OutQuad;
		internal float easeOvershootOrAmplitude = DOTween.DefaultOvershoot;
		internal float easePeriod;
		internal bool autoKill = true;

		internal TweenCallback onStart;
		internal TweenCallback onStepComplete;
		internal TweenCallback onComplete;

		// Set when the tween sits in a Sequence, which then drives it instead of the manager.
		internal Sequence sequenceParent;
		internal float sequencedPosition;

		internal bool active = true;
		internal bool isPlaying = true;
		internal bool isComplete;
		internal bool startupDone;
		bool startFired;
		float elapsedDelay;
		bool delayComplete;
		// Time since the delay ended, over all loops.
		internal float position;
		int completedLoops;

		internal float FullDuration
		{
			get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
		}

		// Captures the start values, the first time the tween gets past its delay.
		internal abstract void Startup();

		// Puts the target where the tween is at this point of this loop.
		internal abstract void ApplyAt(int loopIndex, float loopPosition);

		// Puts the target back at the start values.
		internal abstract void RewindValues();

		// One frame of a tween that the manager drives.
		internal void Advance(float deltaTime)
		{
			if (!delayComplete)
			{
				elapsedDelay += deltaTime;
				if (elapsedDelay < delay)
				{
					return;
				}
				deltaTime = elapsedDelay - delay;
				elapsedDelay = delay;
				delayComplete = true;
			}
			GotoPosition(position + deltaTime);
		}

		// Moves the tween to a time after its delay; callbacks fire only when moving forward.
		internal void GotoPosition(float to)
		{
			if (!startupDone)
			{
				startupDone = true;
				Startup();
			}
			if (!startFired)
			{
				startFired = true;
				if (onStart != null)
				{
					onStart();
				}
				if (!active)
				{
					return;
				}
			}

			float full = FullDuration;
			if (to > full)
			{
				to = full;
			}
			if (to < 0f)
			{
				to = 0f;
			}
			bool forward = to >= position;
			int oldLoop = LoopIndexAt(position);
			position = to;

			int doneLoops;
			int loopIndex;
			float loopPosition;
			if (duration <= 0f)
			{
				doneLoops = loops < 0 ? 0 : loops;
				loopIndex = loops < 0 ? 0 : loops - 1;
				loopPosition = 0f;
			}
			else if (to >= full)
			{
				doneLoops = loops;
				loopIndex = loops - 1;
				loopPosition = duration;
			}
			else
			{
				doneLoops = (int)Math.Floor(to / duration);
				loopIndex = doneLoops;
				loopPosition = to - loopIndex * duration;
			}

			// A jump into a later loop first finishes the loop it was in.
			if (forward && loopIndex > oldLoop && duration > 0f)
			{
				ApplyAt(oldLoop, duration);
			}
			ApplyAt(loopIndex, loopPosition);

			if (!forward)
			{
				completedLoops = doneLoops;
				isComplete = false;
				return;
			}
			while (completedLoops < doneLoops)
			{
				completedLoops++;
				if (onStepComplete != null)
				{
					onStepComplete();
				}
				if (!active)
				{
					return;
				}
			}
			if (loops >= 0 && to >= full && !isComplete)
			{
				isComplete = true;
				if (onComplete != null)
				{
					onComplete();
				}
				if (autoKill && sequenceParent == null && active)
				{
					Kill();
				}
			}
		}

		int LoopIndexAt(float time)
		{
			if (duration <= 0f)
			{
				return 0;
			}
			int index = (int)Math.Floor(time / duration);
			if (loops >= 0 && index >= loops)
			{
				index = loops - 1;
			}
			return index;
		}

		// Back to the start values, as before the first frame, without callbacks.
		internal void Rewind(bool includeDelay)
		{
			if (startupDone)
			{
				RewindValues();
			}
			position = 0f;
			completedLoops = 0;
			isComplete = false;
			startFired = false;
			if (includeDelay)
			{
				elapsedDelay = 0f;
				delayComplete = false;
			}
		}

		internal void Restart(bool includeDelay)
		{
			if (!active)
			{
				return;
			}
			Rewind(includeDelay);
			isPlaying = true;
		}

		// Jumps to the end, firing the callbacks on the way; an endless tween cannot complete.
		internal void Complete()
		{
			if (!active || loops < 0 || isComplete)
			{
				return;
			}
			delayComplete = true;
			elapsedDelay = delay;
			GotoPosition(FullDuration);
		}

		internal void Kill()
		{
			active = false;
			isPlaying = false;
		}
	}

	// A tween of one value: it reads the start when it starts and writes the value each frame.
	public class Tweener : Tween
	{
		readonly Action startup;
		readonly Action<float> apply;

		internal Tweener(Action startup, Action<float> apply, float duration)
		{
			this.startup = startup;
			this.apply = apply;
			this.duration = duration;
		}

		internal override void Startup()
		{
			startup();
		}

		internal override void RewindValues()
		{
			ApplyAt(0, 0f);
		}

		internal override void ApplyAt(int loopIndex, float loopPosition)
		{
			float linear = duration > 0f ? loopPosition / duration : 1f;
			if (linear > 1f)
			{
				linear = 1f;
			}
			bool backwards = loopType == LoopType.Yoyo && loopIndex % 2 == 1;
			float eased = Easing.Evaluate(easeType, backwards ? 1f - linear : linear, duration, easeOvershootOrAmplitude, easePeriod);
			// Incremental loops carry on from where the last loop ended.
			apply(loopType == LoopType.Incremental ? loopIndex + eased : eased);
		}
	}
}
