/*
 * Sends a store purchase receipt with its product, package and account details to
 * "verify-purchase/verifyPurchase" by POST, without authorization, and reads back a status, code
 * and message. The constructor only stores the seven strings, and BeforeSend turns each one into a
 * form field.
 */
using UnityEngine;
using VellaDor.HTTP;
using Facebook.MiniJSON;

namespace VellaDor.Zombie.Service.Server
{	
	public class IAPVerifyRespone : BaseResponse
	{
            
		public string status;
		public int code;
		public string message;
	}

	public class IAPVerifyRequest: BaseRequest<IAPVerifyRespone, IAPVerifyRequest>
	{
		private string platform;
		private string receipt;
		private string productID;
		private string packageValue;
		private string packagePrice;
		private string currencyCode;
		private string accountID;

		public override HTTPMethods Method { get { return HTTPMethods.POST; } }

		/// <summary>
		/// packageValue comes before packagePrice in the argument list, so swapping them at a call
		/// site silently swaps the posted fields.
		/// </summary>
		public IAPVerifyRequest (string platform,string receipt, string productID, string packageValue, string packagePrice, string currencyCode, string accountID)
		{
			this.platform = platform;
			this.receipt = receipt;
			this.productID = productID;
			this.packagePrice = packagePrice;
			this.packageValue = packageValue;
			this.currencyCode = currencyCode;
				this.accountID = accountID;

		}

		public override string Route
		{
			get { return "verify-purchase/verifyPurchase"; }
		}
            

		protected override bool RequireAuthorization { get { return false; } }

			public override void BeforeSend ()
		{
			AddField ("platform", platform);
			AddField ("receipt", receipt);
			// The field key is "productId", although the member is named productID.
			AddField ("productId", productID); 
			AddField ("packageValue", packageValue);
			AddField ("packagePrice", packagePrice);
			AddField ("currencyCode", currencyCode);
				AddField ("accountID", accountID);

		}
	}
}
