using strange.extensions.command.impl;
using UnityEngine;
using Vellador.Flatbuffer;
using Vellador.SaveGame;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Writes the player and the inventory to their save files, and the level and gas that the
    /// loading screen sends the server to compare with the progress it keeps.
    /// </summary>
    public class SaveGameDataCommand : Command
    {
        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

        public override void Execute()
        {
            ((SaveGameElement<PlayerSaveData>)playerData).SaveToFile(SaveGameKeyManager.PLAYER_DATA_FLATBUFFERS);
            ((WeaponAndAbilityCollection)weaponAndAbilityCollection).SaveToFile(SaveGameKeyManager.WEAPON_AND_ABILITY_DATA_FLATBUFFERS);
            PlayerPrefs.SetInt(SaveGameKeyManager.PLAYER_LEVEL, playerData.Detail.level);
            PlayerPrefs.SetString(SaveGameKeyManager.PLAYER_GAS, playerData.Detail.gas.ToString());
        }
    }
}
