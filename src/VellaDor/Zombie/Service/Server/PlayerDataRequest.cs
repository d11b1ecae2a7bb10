/*
 * Fetches the player's saved progress from the server with a GET to playerData/{userId}/{deviceId}
 * that needs no authorization. PlayerDataResponse nests message, data, info and Detail to match
 * the shape of the reply. For example, userId u1 and device d1 give the route playerData/u1/d1.
 */
using VellaDor.HTTP;

namespace VellaDor.Zombie.Service.Server
{
	/// <summary>
	/// The progress kept on the server; gas and survivors in the "x.xxxE+XX" text form.
	/// </summary>
	public class PlayerDataDetail : BaseResponse
	{
		public string Gas;
		public string Survivor;
		public double Diamond;
		public int Level;
	}

	public class PlayerDataInfo : BaseResponse
	{
		public PlayerDataDetail Detail;
	}

	public class PlayerDataContent : BaseResponse
	{
		public PlayerDataInfo info;
	}

	public class PlayerDataMessage : BaseResponse
	{
		public PlayerDataContent data;
	}

	public class PlayerDataResponse : BaseResponse
	{
		public PlayerDataMessage message;
	}

	public class PlayerDataRequest : BaseRequest<PlayerDataResponse, PlayerDataRequest>
	{
		string deviceID;
		string userId;

		/// <summary>
		/// The user ID comes first, both here and in the route, and the device ID second; swapping
		/// the arguments swaps the path segments.
		/// </summary>
		public PlayerDataRequest(string userId, string deviceId)
		{
			this.deviceID = deviceId;
			this.userId = userId;
		}

		public override void BeforeSend()
		{
		}

		protected override bool RequireAuthorization { get { return false; } }

		public override string Route
		{
			get { return "playerData/" + userId + "/" + this.deviceID; }
		}

		public override HTTPMethods Method { get { return HTTPMethods.GET; } }
	}
}
