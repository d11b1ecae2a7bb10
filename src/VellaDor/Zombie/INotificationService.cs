namespace VellaDor.Zombie
{
	/// <summary>
	/// Local notifications of the device.
	/// </summary>
	public interface INotificationService
	{
		/// <summary>
		/// Cancels every notification scheduled so far.
		/// </summary>
		void CancelAllMessage();
	}
}
