// Stand-in for the Unity engine: rectangles, animation curves and gradients.
using System;

namespace UnityEngine
{
	// A rectangle; the only one made cuts a blank sprite, so it keeps nothing.
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	// A curve of keys; the scripts only hold one in a field for the scene to fill.
	[Serializable]
	public sealed class AnimationCurve
	{
	}

	// A colour ramp; the scripts only hold one in a field for the scene to fill.
	[Serializable]
	public sealed class Gradient
	{
	}
}
