/*
 * Wires the add-friends button. It is enabled only while the shared enable flag is on and the
 * player has fewer than five friends. On click it asks the Facebook service to invite friends,
 * passing the known friend IDs.
 */
using System.Collections.Generic;
using System.Linq;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	public class AddFriendMediator : EventMediator
	{
		public static bool isActive;

		[Inject]
		public AddFriendView view { get; set; }

		[Inject]
		public IGlobalGameState state { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public AddFacebookFriendFinishedSignal facebookSignal { get; set; }

		[Inject(SocialServiceProvider.Facebook)]
		public ISocialService socialService { get; set; }

		public override void OnRegister()
		{
			view.clickSignal = new ButtonClickSignal();
			isActive = false;
			view.btnAddFriend.OnClick += OnClick;
			ServiceLocator.Set(view);
		}

		public void Start()
		{
			ServiceLocator.Get<ButtonController>().AddState(ButtonState.AddFriends, view);
			view.IsEnable = ServiceLocator.Get<ButtonEnableData>().addFriendsButton && playerData.Detail.totalFriends < 5;
		}

		private void OnClick()
		{
			// Only the click signal depends on IsEnable; the invite request below goes out on
			// every click.
			if (view.IsEnable)
			{
				view.clickSignal.Dispatch();
			}
			// OfType keeps only string IDs and drops nulls and other types. The list the service
			// hands back is re-dispatched on facebookSignal.
			socialService.InviteFriend(playerData.Detail.friendIDs.OfType<string>().ToList(), delegate(List<string> friend)
			{
				facebookSignal.Dispatch(friend);
			});
		}
	}
}
