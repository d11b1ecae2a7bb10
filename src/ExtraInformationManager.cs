/*
 * Counts successful item purchases into the player's analytic tallies. After injection,
 * PostConstruct registers the instance in ServiceLocator and subscribes to BuyAnItemSuccess. Each
 * event's payload is cast to ItemData and passed to UpdateDataForAnalytic, which increments
 * counters on playerModel.ExtraInfoForAnalytic.
 */
using UnityEngine;
using VellaDor.Zombie;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using strange.extensions.command.api;
using strange.extensions;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using VellaDor.Utils;

public class ExtraInformationManager
{
	public ExtraInformationManager()
	{
	}

    [Inject]
    public IPlayerData playerModel { get; set; }

	[PostConstruct]
	public void PostConstruct()
	{
        ServiceLocator.Set<ExtraInformationManager>(this);
		// A SignalManager must already be registered in ServiceLocator when this runs, or the
		// listener cannot be added.
		ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.BuyAnItemSuccess,HandlerBuyItemSuccess);
	}

	private void HandlerBuyItemSuccess(IEvent payload)
	{
		// Any payload that is not an ItemData makes this cast throw.
		ItemData itemData=(ItemData)payload.data;
		UpdateDataForAnalytic(itemData);
	}

	private void UpdateDataForAnalytic(ItemData itemData)
	{
		// A car upgrade whose ID also appears below raises two counters for one purchase.
		if(itemData.ItemType==ItemType.CarUpgrade)
		{
			playerModel.ExtraInfoForAnalytic.CarUpgradeBought++;
		}
		switch(itemData.ID)
		{
		case 95:
			playerModel.ExtraInfoForAnalytic.PermanentProfitx3Bought++;
			break;

		case 96:
			playerModel.ExtraInfoForAnalytic.CollectWithoutRestartingBought++;
			break;

		case 113:
			playerModel.ExtraInfoForAnalytic.BlueprintsBought++;
			break;

		case 112:
			playerModel.ExtraInfoForAnalytic.UniqueBlueprintBought++;
			break;

		// IDs 99 to 103 share one counter, and unlisted IDs change nothing.
		case 99:
		case 100:
		case 101:
		case 102: 
		case 103:
			playerModel.ExtraInfoForAnalytic.AlmightyFingerBought++;
			break;

		case 97:
			playerModel.ExtraInfoForAnalytic.Move7daysBought++;
			break;

		case 98:
			playerModel.ExtraInfoForAnalytic.Move24hoursBought++;
			break;

		case 94:
			playerModel.ExtraInfoForAnalytic.Move4hoursBought++;
			break;

		}
	}

}
