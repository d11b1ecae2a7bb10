namespace VellaDor.Zombie.Service.Server
{
	/// <summary>
	/// Holds the progress fetched from the server while loading, for the main scene to offer.
	/// </summary>
	public class ServerDataResponse
	{
		public PlayerDataResponse playerDataResponse { get; set; }
	}
}
