// Stand-in for 2D Toolkit: sprite animation (a library of named clips, and the animator that plays them on its sprite).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	// There are no sprite collections here: a frame names the sprite it shows (null leaves the sprite as it is).
	public string spriteName;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once,
		Single
	}

	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

	// The art is missing, so a clip that the library lacks is a blank one-frame clip of that name,
	// played once, as other missing art is a blank placeholder.
	public tk2dSpriteAnimationClip GetClipByName(string name)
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
			frames = new tk2dSpriteAnimationFrame[] { new tk2dSpriteAnimationFrame() },
			wrapMode = tk2dSpriteAnimationClip.WrapMode.Once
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
	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	int currentFrame;
	bool playing;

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

	// The clip played last.
	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return currentClip; }
	}

	public bool Playing
	{
		get { return playing; }
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return library == null ? null : library.GetClipByName(name);
	}

	public void Play(string name)
	{
		Play(GetClipByName(name));
	}

	// Plays the current clip again from its first frame.
	public void Play()
	{
		Play(currentClip);
	}

	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null)
		{
			return;
		}
		currentClip = clip;
		clipTime = 0f;
		playing = true;
		ShowFrame(0);
	}

	public void StopAndResetFrame()
	{
		playing = false;
		clipTime = 0f;
		if (currentClip != null)
		{
			ShowFrame(0);
		}
	}

	void Update()
	{
		if (!playing || currentClip == null)
		{
			return;
		}
		int count = currentClip.frames.Length;
		if (count == 0 || currentClip.fps <= 0f || currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single)
		{
			return;
		}
		clipTime += Time.deltaTime;
		int frame = (int)(clipTime * currentClip.fps);
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
		{
			frame %= count;
		}
		else if (frame >= count)
		{
			frame = count - 1;
			playing = false;
		}
		if (frame != currentFrame)
		{
			ShowFrame(frame);
		}
	}

	void ShowFrame(int frame)
	{
		currentFrame = frame;
		if (frame < currentClip.frames.Length && currentClip.frames[frame] != null && currentClip.frames[frame].spriteName != null)
		{
			Sprite.SetSprite(currentClip.frames[frame].spriteName);
		}
	}
}
