/*
 * Writes the player data and the first room's model to Debugger.Log as indented JSON through
 * Newtonsoft.Json, without saving or changing anything.
 */
using strange.extensions.command.impl;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    public class ExportDataToJsonCommand : Command
    {
        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }

        public override void Execute()
        {
            Debugger.Log.Invoke(JsonConvert.SerializeObject(playerData, Formatting.Indented));
            // Needs at least one room in the collection.
            Debugger.Log.Invoke(JsonConvert.SerializeObject(roomViewModels[0].model, Formatting.Indented));
           
        }
    }
}
