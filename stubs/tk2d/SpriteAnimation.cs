// Stand-in for 2D Toolkit: sprite animation (a library of named clips, blank as the art is missing, and the animator that plays them on its sprite).
using System.Collections.Generic;
using UnityEngine;

// There are no sprite collections here: a frame shows nothing.
public class tk2dSpriteAnimationFrame
{
}

public class tk2dSpriteAnimationClip
{
	internal string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

	// The art is missing, so a clip that the library lacks is a blank one-frame clip of that name,
	// as other missing art is a blank placeholder.
	internal tk2dSpriteAnimationClip GetClipByName(string name)
	{
		for (int i = 0; i < clips.Count; i++)
		{
			if (clips[i] != null && clips[i].name == name)
			{
				return clips[i];
			}
		}
		tk2dSpriteAnimationClip blank = new tk2dSpriteAnimationClip
		{
			name = name,
			frames = new tk2dSpriteAnimationFrame[] { new tk2dSpriteAnimationFrame() }
		};
		clips.Add(blank);
		return blank;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField]
	tk2dSpriteAnimation library;

	tk2dBaseSprite sprite;

	public tk2dSpriteAnimation Library
	{
		get { return library; }
		set { library = value; }
	}

	// The sprite the frames are shown on; an animator always sits on one, so a bare object gets one.
	public tk2dBaseSprite Sprite
	{
		get
		{
			if (sprite == null)
			{
				sprite = GetComponent<tk2dBaseSprite>();
				if (sprite == null)
				{
					sprite = gameObject.AddComponent<tk2dSprite>();
				}
			}
			return sprite;
		}
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return library == null ? null : library.GetClipByName(name);
	}

	// The clips are blank, so playing or stopping one shows nothing new.
	public void Play(string name)
	{
	}

	public void StopAndResetFrame()
	{
	}
}
