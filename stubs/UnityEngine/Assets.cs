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

		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			sprite.rect = rect;
			sprite.pivot = new Vector2(rect.width * pivot.x, rect.height * pivot.y);
			return sprite;
		}
	}
}
