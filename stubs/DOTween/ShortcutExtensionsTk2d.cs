// Stand-in for DOTween's tk2d module: fades, colours and scales of tk2d sprites and text meshes.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensionsTk2d
	{
		static float LerpFloat(float a, float b, float p)
		{
			return a + (b - a) * p;
		}

		static Vector3 LerpVector(Vector3 a, Vector3 b, float p)
		{
			return a + (b - a) * p;
		}

		// Tweens the alpha of the sprite's colour.
		public static Tweener DOFade(this tk2dBaseSprite target, float endValue, float duration)
		{
			return DOTween.Make(() => target.color.a, a =>
			{
				Color c = target.color;
				c.a = a;
				target.color = c;
			}, endValue, duration, target, LerpFloat);
		}

		public static Tweener DOColor(this tk2dBaseSprite target, Color endValue, float duration)
		{
			return DOTween.Make(() => target.color, c => target.color = c, endValue, duration, target, Color.LerpUnclamped);
		}

		// Tweens the sprite's own scale (not the transform's).
		public static Tweener DOScale(this tk2dBaseSprite target, Vector3 endValue, float duration)
		{
			return DOTween.Make(() => target.scale, s => target.scale = s, endValue, duration, target, LerpVector);
		}

		public static Tweener DOFade(this tk2dTextMesh target, float endValue, float duration)
		{
			return DOTween.Make(() => target.color.a, a =>
			{
				Color c = target.color;
				c.a = a;
				target.color = c;
			}, endValue, duration, target, LerpFloat);
		}
	}
}
