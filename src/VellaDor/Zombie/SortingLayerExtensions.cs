using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Moves tk2d sprites between the game's sorting layers.
	/// </summary>
	public static class SortingLayerExtensions
	{
		/// <summary>
		/// Puts the sprite's renderer on the layer of that name; the sorting order is kept.
		/// </summary>
		public static void ChangeSortLayer(this tk2dBaseSprite sprite, SortingLayer layer)
		{
			sprite.GetComponent<Renderer>().sortingLayerName = layer.ToString();
		}
	}
}
