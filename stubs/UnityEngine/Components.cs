// Stand-in for the Unity engine: the built-in components the scripts touch, kept as plain state (nothing is drawn, heard or simulated).
using System;

namespace UnityEngine
{
	// Adding a component also adds the components it requires, as Unity does.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	internal sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	public class Renderer : Component
	{
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
	}

	internal class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		double startedAt;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;

		// A clip that does not loop ends after its length; a blank clip has no length and plays until stopped.
		public bool isPlaying
		{
			get { return playing && (loop || clip == null || clip.length <= 0f || Time.unscaledClock < startedAt + clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.unscaledClock;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	// The legacy animation player: no clips ship, so nothing plays and nothing asks what does.
	public sealed class Animation : Behaviour
	{
		public bool Play()
		{
			return true;
		}

		public bool Play(string animation)
		{
			return true;
		}
	}

	// The state machine player: no state machine ships, and nothing reads a parameter back.
	public sealed class Animator : Behaviour
	{
		public void SetInteger(string name, int value)
		{
		}
	}

	public sealed class ParticleSystem : Component
	{
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider
	{
	}

	public sealed class BoxCollider2D : Behaviour
	{
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
	}
}
