using VellaDor.HTTP;

namespace VellaDor.Zombie.Service.Server
{
	public class VerifyIAPResponse : BaseResponse
	{
		public bool isValid;
	}

	/// <summary>
	/// Asks the server to check a Google Play purchase: its signed purchase json and signature.
	/// </summary>
	public class VerifyIAPRequest : BaseRequest<VerifyIAPResponse, VerifyIAPRequest>
	{
		string json;
		string signature;

		public VerifyIAPRequest(string json, string signature)
		{
			this.json = json;
			this.signature = signature;
		}

		public override void BeforeSend()
		{
			AddField("json", json);
			AddField("signature", signature);
		}

		protected override bool RequireAuthorization { get { return false; } }

		public override string Route
		{
			get { return "verifyIAP"; }
		}

		public override HTTPMethods Method { get { return HTTPMethods.POST; } }
	}
}
