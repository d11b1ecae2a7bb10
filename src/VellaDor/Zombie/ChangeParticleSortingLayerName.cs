using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Moves the particles of this object and its children to the sorting layer set here.
	/// </summary>
	public class ChangeParticleSortingLayerName : MonoBehaviour
	{
		public SortingLayer sortingLayer;

		public void ChangeSortingLayerName()
		{
			foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
			{
				particle.GetComponent<Renderer>().sortingLayerName = sortingLayer.ToString();
			}
		}
	}
}
