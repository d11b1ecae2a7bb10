/*
 * Equips the named weapon or ability in the room with the given roomId. The room's current item of
 * the same kind is marked unequipped, and the named item is taken off any room that holds it. The
 * item is then equipped, and GameEvent.UseWeaponAndAbility and OnCardQuantityChange are dispatched
 * so card views refresh.
 */
using VellaDor.Zombie.Common;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
namespace VellaDor.Zombie.Controller
{
    public class EquipWeaponAndAbilityCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

        [Inject]
        public RoomViewModelCollection roomModelCollection { get; set; }

        [Inject]
        public string name { get; set; }

        /// <summary>
        /// roomId starts at 1: room n is element n − 1 of the collection, and a roomIdEquip of 0
        /// marks an item as unequipped.
        /// </summary>
        [Inject]
        public int roomId { get; set; }

        public override void Execute()
        {
            IWeaponAndAbility item = weaponAndAbilityCollection.FindByName(name);
            if (item.isWeapon && roomModelCollection[roomId - 1].view.weaponModel != null)
            {
                roomModelCollection[roomId - 1].view.weaponModel.roomIdEquip = 0;
                dispatcher.Dispatch(GameEvent.OnCardQuantityChange, roomModelCollection[roomId - 1].view.weaponModel.Name);  
            }
            if (!item.isWeapon && roomModelCollection[roomId - 1].view.abilityModel != null)
            {
                roomModelCollection[roomId - 1].view.abilityModel.roomIdEquip = 0;
                dispatcher.Dispatch(GameEvent.OnCardQuantityChange, roomModelCollection[roomId - 1].view.abilityModel.Name);  
            }
            // Finds the room already holding this item, which may be the target room itself, and
            // clears it before the new equip.
            RoomViewModel roomViewModelEquiped = roomModelCollection.FindByWeaponOrAbilityName(name);
            if (roomViewModelEquiped != null)
            {
                if (item.isWeapon)
                {
                    roomViewModelEquiped.view.RemoveWeapon();
                }
                else
                {
                    roomViewModelEquiped.view.RemoveAbility();
                }
            }
            // Set before the view equips the item, so the item already names its new room.
            item.roomIdEquip = roomId;

            if (item.isWeapon)
            {
                roomModelCollection[roomId - 1].view.EquipWeapon(item);
            }
            else
            {
                roomModelCollection[roomId - 1].view.EquipAbility(item);
            }
            dispatcher.Dispatch(GameEvent.UseWeaponAndAbility, item);
            dispatcher.Dispatch(GameEvent.OnCardQuantityChange, name);          
        }
    }
}
