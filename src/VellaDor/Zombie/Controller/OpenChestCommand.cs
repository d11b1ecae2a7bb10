using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using VellaDor.Database.Google;
using VellaDor.Zombie.Battle;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Opens a chest: rolls its blueprints and cards from the chest table and gives them, counts
    /// the chest and, for the shop's free chest, starts its cooldown again. The game is in the
    /// OpenChest state while it opens.
    /// </summary>
    public class OpenChestCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public ChestType chestType { get; set; }

        /// <summary>
        /// The shop's free common chest.
        /// </summary>
        [Inject]
        public bool isFreeChest { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        [Inject]
        public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

        [Inject]
        public ChangeQuantityWeaponCardQuantitySignal changeCardSignal { get; set; }

        [Inject]
        public ChangeToolboxSignal changeToolboxSignal { get; set; }

        ChestRewardData reward;
        bool isTutorialChest;

        public override void Execute()
        {
            GameState previousState = gameState.currentState;
            gameState.currentState = GameState.OpenChest;
            // The free chest of the shop's tutorial holds the items of the first room, which the
            // tutorial has the player equip next.
            isTutorialChest = isFreeChest && !playerData.Tutorial.IsShowChestShopStep;
            ChestDataRawData data = ConfigReader.ReadChestData(chestType);
            reward = new ChestRewardData { chestType = chestType, bluePrint = Random.Range(data.Minblueprint, data.Maxblueprint + 1) };
            if (reward.bluePrint > 0)
            {
                changeToolboxSignal.Dispatch(reward.bluePrint);
            }

            // The chest holds its total less its blueprints, and less one more in a rare or
            // legendary chest, as its info panel shows. The last card is legendary, rare or common
            // by its odds; before it come the guaranteed legendary and rare cards, then common
            // ones. Cards no unlocked item of their rarity can take go to the next rarity down.
            int cards = data.Totalitem - reward.bluePrint - (chestType == ChestType.Common ? 0 : 1);
            float last = Random.value;
            int legendary = data.Legendarycards + (last < data.Legendaryinlastcard ? 1 : 0);
            int rare = data.Rarecards + (last >= data.Legendaryinlastcard && last < data.Legendaryinlastcard + data.Rareinlastcard ? 1 : 0);
            int legendaryTypes = Random.Range(data.Minlegendarytype, data.Maxlegendarytype + 1);
            int rareTypes = Random.Range(data.Minraretype, data.Maxraretype + 1);
            int left = GiveCards(RarityType.LEGENDARY, legendary, legendaryTypes);
            left = GiveCards(RarityType.RARE, rare + left, rareTypes);
            GiveCards(RarityType.COMMON, cards - legendary - rare + left, Random.Range(data.Mincardtype, data.Maxcardtype + 1) - legendaryTypes - rareTypes);

            switch (chestType)
            {
                case ChestType.Common:
                    playerData.Detail.totalCommonChestOpened++;
                    break;
                case ChestType.Rare:
                    playerData.Detail.totalRareChestOpened++;
                    break;
                default:
                    playerData.Detail.totalLegendaryChestOpened++;
                    break;
            }
            if (isFreeChest)
            {
                playerData.Detail.lastTimeGetFreeChest = AlleyDateTime.NowTicks();
                dispatcher.Dispatch(GameEvent.OnGetFreeChest);
            }
            dispatcher.Dispatch(GameEvent.OnOpenChest, reward);
            if (isTutorialChest)
            {
                dispatcher.Dispatch(GameEvent.OnFirstTimeOpenChestShopFinish);
            }
            gameState.currentState = previousState;
            dispatcher.Dispatch(GameEvent.OpenChestFinished);
        }

        /// <summary>
        /// Shares the cards out as evenly as it can over that many items of the rarity, picked at
        /// random among those the player's rooms have unlocked (at least one item, and no more
        /// items than cards). Returns the cards that no such item could take.
        /// </summary>
        int GiveCards(RarityType rarity, int cards, int types)
        {
            List<IWeaponAndAbility> items = weaponAndAbilityCollection.weaponCollection.data.Cast<IWeaponAndAbility>()
                .Concat(weaponAndAbilityCollection.activeAbilityCollection.data)
                .Concat(weaponAndAbilityCollection.passiveAbilityCollection.data)
                .Where(e => e.rarityType == rarity && (isTutorialChest ? e.unlockAt == 1 : e.unlockAt <= playerData.Detail.totalRoomIDUnlocked)).ToList();
            if (cards < 1 || items.Count == 0)
            {
                return cards;
            }
            types = Mathf.Clamp(isTutorialChest ? items.Count : types, 1, Mathf.Min(cards, items.Count));
            for (int i = 0; i < types; i++)
            {
                IWeaponAndAbility item = items[Random.Range(0, items.Count)];
                items.Remove(item);
                int quantity = cards / types + (i < cards % types ? 1 : 0);
                reward.cards.Add(item.Name, quantity);
                changeCardSignal.Dispatch(item.Name, quantity);
            }
            return 0;
        }
    }
}
