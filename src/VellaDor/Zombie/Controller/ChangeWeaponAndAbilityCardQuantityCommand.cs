/*
 * Adds cards to the named weapon or ability, unlocking it at level 1 if it had neither cards nor a
 * level. Cards are capped at the rarity's maximum for the item's level, and any cards above the
 * cap are turned into diamonds through ChangeDiamondSignal. GameEvent.OnCardQuantityChange is
 * dispatched with the name on every path.
 */
using VellaDor.Zombie.Common;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Big;
using VellaDor.Database.Google;
using UnityEngine;
namespace VellaDor.Zombie.Controller
{
    public class ChangeWeaponAndAbilityCardQuantityCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public string name { get; set; }

        [Inject]
        public int quantity { get; set; }
        [Inject]
        public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

        [Inject]
        public ChangeDiamondSignal changeDiamondSignal { get; set; }


        public override void Execute()
        {
            IWeaponAndAbility item = weaponAndAbilityCollection.FindByName(name);
            // An item with no cards and level 0 counts as not yet owned. It gets level 1 before
            // the cap is read, so the cap below is the level 1 cap.
            if (item.Cards == 0 && item.Level == 0)
            {
                item.Level = 1;
                item.isNew = true;
                dispatcher.Dispatch(GameEvent.OnUnlockWeaponOrAbiltiy);
            }
            var maxcard = ZombieMath.MaxCardOfRarityAtLevel(item.rarityType, item.Level);
            if (item.Cards + quantity <= maxcard)
            {
                item.Cards += quantity;
            }
            else
            {
                // Example: with 8 cards, 5 added and a cap of 10, overflow is 3, cards become 10,
                // and a Rare item pays 3 × 40 = 120 diamonds.
                var overflow = item.Cards + quantity - maxcard;
                item.Cards = maxcard;
                var diamondsPerCard = 0;
                // Rarities not listed keep it at 0, so their overflow is dropped with no diamonds.
                switch (item.rarityType)
                {
                    case RarityType.Common:
                        diamondsPerCard = 10;
                        break;
                    case RarityType.Rare:
                        diamondsPerCard = 40;
                        break;
                    case RarityType.Legendary:
                        diamondsPerCard = 450;
                        break;
                }
                // Dispatched on every overflow, even when the product is 0.
                changeDiamondSignal.Dispatch((BigDouble)(diamondsPerCard * overflow));
            }
            dispatcher.Dispatch(GameEvent.OnCardQuantityChange, name);
        }
    }
}
