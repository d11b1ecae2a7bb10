namespace VellaDor.Zombie.Service
{
	/// <summary>
	/// The result of a Facebook app request. To holds the invited user IDs, separated by commas.
	/// </summary>
	public class FacebookInviteData
	{
		public string To;
	}
}
