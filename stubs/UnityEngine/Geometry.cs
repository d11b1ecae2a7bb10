// Stand-in for the Unity engine: rectangles, animation curves and gradients.
using System;

namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f)
		{
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	// A curve through its keys, cubic (Hermite) between neighbours by their tangents, flat outside them.
	[Serializable]
	public sealed class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve() : this(new Keyframe[0])
		{
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
			Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0)
			{
				return 0f;
			}
			if (time <= keys[0].time)
			{
				return keys[0].value;
			}
			Keyframe last = keys[keys.Length - 1];
			if (time >= last.time)
			{
				return last.value;
			}
			int i = 1;
			while (keys[i].time < time)
			{
				i++;
			}
			Keyframe a = keys[i - 1];
			Keyframe b = keys[i];
			float span = b.time - a.time;
			float t = (time - a.time) / span;
			float t2 = t * t;
			float t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * span * a.outTangent
				+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * span * b.inTangent;
		}
	}

	// A colour ramp; the scripts only hold one in a field for the scene to fill.
	[Serializable]
	public sealed class Gradient
	{
	}
}
