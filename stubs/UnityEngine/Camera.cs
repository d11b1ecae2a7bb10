// Stand-in for the Unity engine: the camera, an orthographic view of the world mapped onto the screen (Screen.width x Screen.height).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		// The enabled camera tagged MainCamera; when the scene has none, one is made (at z = -10, as a new scene's is).
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneGameObjects())
				{
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera found = go.GetComponent<Camera>();
						if (found != null && found.enabled)
						{
							return found;
						}
					}
				}
				GameObject made = new GameObject("Main Camera");
				made.tag = "MainCamera";
				made.transform.position = new Vector3(0f, 0f, -10f);
				return made.AddComponent<Camera>();
			}
		}

		// Screen pixels (origin bottom left) to world units; z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float halfHeight = orthographicSize;
			float halfWidth = orthographicSize * aspect;
			float x = eye.x + (position.x / Screen.width * 2f - 1f) * halfWidth;
			float y = eye.y + (position.y / Screen.height * 2f - 1f) * halfHeight;
			return new Vector3(x, y, eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float halfHeight = orthographicSize;
			float halfWidth = orthographicSize * aspect;
			float x = ((position.x - eye.x) / halfWidth + 1f) * 0.5f * Screen.width;
			float y = ((position.y - eye.y) / halfHeight + 1f) * 0.5f * Screen.height;
			return new Vector3(x, y, position.z - eye.z);
		}
	}
}
