using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Asks before a shop item is paid with a large share of the survivors: the price, and the
	/// buttons to buy or to go back.
	/// </summary>
	public class SpendSurvivorConfirmView : View
	{
		public tk2dTextMesh lbPrice;
		public tk2dUIItem btnBuy;
		public tk2dUIItem btnCancel;
	}
}
