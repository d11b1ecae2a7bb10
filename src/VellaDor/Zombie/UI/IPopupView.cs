/*
 * A popup reports its GamePopup name and can be opened or closed.
 */
namespace VellaDor.Zombie.UI
{
    public interface IPopupView
    {
        GamePopup Name { get; }

        void Open();

        void Close();
    }
}
