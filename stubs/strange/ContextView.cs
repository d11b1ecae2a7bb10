// Stands in for StrangeIoC: ContextView, the MonoBehaviour that holds a context (strange.extensions.context.impl).
using strange.extensions.context.api;
using UnityEngine;

namespace strange.extensions.context.impl
{
	// Views below this GameObject register with its context.
	public class ContextView : MonoBehaviour
	{
		public IContext context { get; set; }

		protected virtual void OnDestroy()
		{
			if (context != null)
			{
				context.OnRemove();
			}
		}
	}
}
