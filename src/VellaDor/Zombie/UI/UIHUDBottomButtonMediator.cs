using VellaDor.Utils;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Registers the bottom bar with the ServiceLocator, where the tutorial steps find it.
	/// </summary>
	public class UIHUDBottomButtonMediator : EventMediator
	{
		[Inject]
		public UIHUDBottomButtonView view { get; set; }

		public override void OnRegister()
		{
			ServiceLocator.Set(this);
		}
	}
}
