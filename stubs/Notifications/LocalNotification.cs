// Stand-in for the device's local-notification plug-in: nothing is ever shown; a cancel is logged.
namespace LocalNotifications
{
	public static class LocalNotification
	{
		public static void CancelAll()
		{
			UnityEngine.Debug.Log("Local notifications: all cancelled");
		}
	}
}
