// Stand-in for the Unity engine: the built-in components the scripts touch, kept as plain state (nothing is drawn, heard or simulated).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Adding a component also adds the components it requires, as Unity does.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get; set; }

		public Material material
		{
			get
			{
				if (sharedMaterial == null)
				{
					sharedMaterial = new Material();
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;

		public Material()
		{
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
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

		public void Pause()
		{
			playing = false;
		}
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	// The legacy animation player: remembers which clip plays.
	public sealed class Animation : Behaviour
	{
		string playing;

		public AnimationClip clip { get; set; }

		public bool isPlaying
		{
			get { return playing != null; }
		}

		public bool Play()
		{
			playing = clip != null ? clip.name : "";
			return true;
		}

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		public void Stop()
		{
			playing = null;
		}
	}

	// The state machine player: remembers the parameters set and the state last played.
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string playing;

		public void SetTrigger(string name)
		{
			parameters[name] = true;
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			return Get(name, false);
		}

		public int GetInteger(string name)
		{
			return Get(name, 0);
		}

		public float GetFloat(string name)
		{
			return Get(name, 0f);
		}

		public void Play(string stateName)
		{
			playing = stateName;
		}

		T Get<T>(string name, T fallback)
		{
			object value;
			return parameters.TryGetValue(name, out value) && value is T ? (T)value : fallback;
		}
	}

	public sealed class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider
	{
	}

	public class Collider2D : Behaviour
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
	}
}
