using Newtonsoft.Json;
using strange.extensions.command.impl;
using UnityEngine;
using VellaDor.Big;
using Vellador.Flatbuffer;
using Vellador.SaveGame;
using VellaDor.Zombie.Battle;
using VellaDor.Zombie.Service.Server;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Loads the player and the inventory saved by the last session. Every weapon and ability of
    /// the sheets is listed first, so the save can give them their cards, levels and rooms; with
    /// no save the player is a new one. When the player chose the server's copy of the progress in
    /// the sync popup, its level, gas, survivors and diamonds replace the saved ones, once.
    /// </summary>
    public class LoadGameDataCommand : Command
    {
        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

        public override void Execute()
        {
            var inventory = (WeaponAndAbilityCollection)weaponAndAbilityCollection;
            foreach (var row in ConfigReader.ReadWeaponAbilityData().dataArray)
            {
                inventory.weaponCollection.data.Add(new WeaponData(row.Name, row));
            }
            foreach (var row in ConfigReader.ReadActiveAbilityData().dataArray)
            {
                inventory.activeAbilityCollection.data.Add(new ActiveAbilityData(row.Name, row));
            }
            foreach (var row in ConfigReader.ReadPassiveAbilityData().dataArray)
            {
                inventory.passiveAbilityCollection.data.Add(new PassiveAbilityData(row.Name, row));
            }
            ((SaveGameElement<PlayerSaveData>)playerData).LoadFromFile(SaveGameKeyManager.PLAYER_DATA_FLATBUFFERS);
            inventory.LoadFromFile(SaveGameKeyManager.WEAPON_AND_ABILITY_DATA_FLATBUFFERS);
            if (PlayerPrefs.HasKey(SaveGameKeyManager.ALLOW_USING_SERVER_DATA))
            {
                PlayerDataDetail server = ChosenServerCopy();
                playerData.Detail.level = server.Level;
                playerData.Detail.gas = server.Gas.ToBigDouble();
                playerData.Detail.survivor = server.Survivor.ToBigDouble();
                playerData.Detail.diamond = BigDouble.create(server.Diamond, 0);
                PlayerPrefs.DeleteKey(SaveGameKeyManager.ALLOW_USING_SERVER_DATA);
            }
        }

        /// <summary>
        /// The server's copy of the progress that the success popup stored.
        /// </summary>
        internal static PlayerDataDetail ChosenServerCopy()
        {
            return JsonConvert.DeserializeObject<PlayerDataResponse>(SaveGame.Instance.Load<string>(SaveGameKeyManager.SERVER_DATA)).message.data.info.Detail;
        }
    }
}
