using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Adds a signed number of lucky spins: a spin taken is sent as -1, spins won as a positive
    /// number.
    /// </summary>
    public class ChangeLuckySpinCommand : Command
    {
        [Inject]
        public int amount { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            playerData.Detail.luckySpinRemain += amount;
        }
    }
}
