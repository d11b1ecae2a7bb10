using strange.extensions.command.impl;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    public class GenerateBluePrintPart: Command
    {
        /// <summary>
        /// Does nothing when executed.
        /// </summary>
        public override void Execute()
        {


        }

    }
}
