using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Moves the sprites of this object and its children to the sorting layer set here.
	/// </summary>
	public class Changetk2dSpriteSortingLayer : MonoBehaviour
	{
		public SortingLayer sortingLayer;

		public void ChangeSpriteSortingLayerName()
		{
			foreach (tk2dBaseSprite sprite in GetComponentsInChildren<tk2dBaseSprite>(true))
			{
				sprite.ChangeSortLayer(sortingLayer);
			}
		}
	}
}
