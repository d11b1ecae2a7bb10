using LocalNotifications;

namespace VellaDor.Zombie
{
	/// <summary>
	/// Local notifications through the device's notification plug-in.
	/// </summary>
	public class NotificationService : INotificationService
	{
		public void CancelAllMessage()
		{
			LocalNotification.CancelAll();
		}
	}
}
