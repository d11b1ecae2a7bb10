using DG.Tweening;
using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Tweens over a whole object tree.
	/// </summary>
	public static class TransformExtensions
	{
		/// <summary>
		/// Fades every sprite and text under the transform, itself included, to alpha.
		/// </summary>
		public static void DoFadeIncludeChildren(this Transform transform, float alpha, float duration, float delay = 0)
		{
			foreach (var sprite in transform.GetComponentsInChildren<tk2dBaseSprite>(true))
			{
				sprite.DOFade(alpha, duration).SetDelay(delay);
			}
			foreach (var text in transform.GetComponentsInChildren<tk2dTextMesh>(true))
			{
				text.DOFade(alpha, duration).SetDelay(delay);
			}
		}
	}
}
