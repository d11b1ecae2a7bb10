/*
 * Exposes the OK and Cancel buttons of the sync-confirm popup to its mediator.
 */
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	public class ProgressSyncConfirmPopupView : View
	{
		public tk2dUIItem btnOK;
		public tk2dUIItem btnCancel;
	}
}
