using strange.extensions.command.impl;
using UnityEngine;
using Vellador.Flatbuffer;
using Vellador.SaveGame;
using VellaDor.Zombie.Service.Server;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Writes the player, the inventory and the rooms to their save files, and the level and gas
    /// that the loading screen sends the server to compare with the progress it keeps.
    /// </summary>
    public class SaveGameDataCommand : Command
    {
        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }

        [Inject]
        public ISaveGame saveGame { get; set; }

        public override void Execute()
        {
            // When the game was left, for what the rooms make while it is away.
            playerData.Detail.pauseTime = AlleyDateTime.NowTicks();
            ((SaveGameElement<PlayerSaveData>)playerData).SaveToFile(SaveGameKeyManager.PLAYER_DATA_FLATBUFFERS);
            ((WeaponAndAbilityCollection)weaponAndAbilityCollection).SaveToFile(SaveGameKeyManager.WEAPON_AND_ABILITY_DATA_FLATBUFFERS);
            PlayerPrefs.SetInt(SaveGameKeyManager.PLAYER_LEVEL, playerData.Detail.level);
            PlayerPrefs.SetString(SaveGameKeyManager.PLAYER_GAS, playerData.Detail.gas.ToString());
            // A copy chosen from the server replaces the local progress at the next load, so the next start reports it.
            if (PlayerPrefs.HasKey(SaveGameKeyManager.ALLOW_USING_SERVER_DATA))
            {
                PlayerDataDetail server = LoadGameDataCommand.ChosenServerCopy();
                PlayerPrefs.SetInt(SaveGameKeyManager.PLAYER_LEVEL, server.Level);
                PlayerPrefs.SetString(SaveGameKeyManager.PLAYER_GAS, server.Gas.ToBigDouble().ToString());
            }
            // What a room keeps across a restart, one entry a field; CreateRoomCommand reads it back.
            foreach (RoomViewModel room in roomViewModels)
            {
                IRoomData model = room.model;
                saveGame.Save(model.Level, model.ID, nameof(IRoomData.Level));
                saveGame.Save(model.DoubleProfitUpgradeTime, model.ID, nameof(IRoomData.DoubleProfitUpgradeTime));
                saveGame.Save(model.IsFirstTimeUnlocked, model.ID, nameof(IRoomData.IsFirstTimeUnlocked));
                saveGame.Save(model.WeaponName, model.ID, nameof(IRoomData.WeaponName));
                saveGame.Save(model.AbilityName, model.ID, nameof(IRoomData.AbilityName));
                saveGame.Save(model.BluePrint.Data, model.ID, nameof(IRoomData.BluePrint));
                saveGame.Save(model.LastWeaponName, model.ID, nameof(IRoomData.LastWeaponName));
                saveGame.Save(model.LastAbilityName, model.ID, nameof(IRoomData.LastAbilityName));
                // The bonuses that level achievements and shop items gave the room.
                saveGame.Save(model.AutoCollectProduction, model.ID, nameof(IRoomData.AutoCollectProduction));
                saveGame.Save(model.ProfitBonus, model.ID, nameof(IRoomData.ProfitBonus));
                saveGame.Save(model.LoadingTimeBonus, model.ID, nameof(IRoomData.LoadingTimeBonus));
                saveGame.Save(model.AtkDmgBonus, model.ID, nameof(IRoomData.AtkDmgBonus));
                saveGame.Save(model.AtkSpeedBonus, model.ID, nameof(IRoomData.AtkSpeedBonus));
                saveGame.Save(model.LevelUpPriceReducePermanent, model.ID, nameof(IRoomData.LevelUpPriceReducePermanent));
            }
        }
    }
}
