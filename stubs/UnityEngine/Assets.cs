// Stand-in for the Unity engine: art assets (textures and sprites), blank here since no art ships with the code.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w = 2;
		internal int h = 2;

		public int width
		{
			get { return w; }
		}

		public int height
		{
			get { return h; }
		}
	}

	public sealed class Texture2D : Texture
	{
		internal Texture2D()
		{
		}

		internal Texture2D(int width, int height)
		{
			w = width;
			h = height;
		}
	}

	public sealed class Sprite : Object
	{
		// A sprite cut from a blank texture is blank.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}
}
