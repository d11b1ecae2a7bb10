namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Opens one toolbox: it is taken and counted, and its part given as GenerateBluePrintPart
    /// gives it. Without a toolbox nothing happens.
    /// </summary>
    public class OpenBluePrintBoxCommand : GenerateBluePrintPart
    {
        [Inject]
        public ChangeToolboxSignal changeToolboxSignal { get; set; }

        protected override bool TakeBox()
        {
            if (playerData.Detail.toolbox < 1)
                return false;
            changeToolboxSignal.Dispatch(-1);
            playerData.OtherInfo.TotalBlueBoxOpened++;
            return true;
        }
    }
}
