/*
 * Reports a completed purchase to "log_purchase" under HTTPRequestManager.ServerRoot by POST,
 * without authorization. The constructor stores the purchase details. BeforeSend adds device facts
 * read at send time, packs everything into one JSON object and posts its text as a single "data"
 * form field. The reply holds a status and a from_ip string.
 */
using VellaDor.Service;
using VellaDor.Utils;
using UnityEngine;
using VellaDor.HTTP;
using Facebook.MiniJSON;

namespace VellaDor.Zombie.Service.Server
{
    public class LogTransactionRespone : BaseResponse
    {

        public string status;
        public string from_ip;
    }

    public class LogTransactionRequest : VellaDor.HTTP.BaseRequest<LogTransactionRespone,LogTransactionRequest>
    {
        string logs;
        string userId;
        string packId;
        string price;
        string transId;
        IAPProduct product;
        string title;

        /// <summary>
        /// Argument order is title, product, packId, logs, userId, transId, price; all are strings
        /// except product, which must not be null because BeforeSend reads its coin count.
        /// </summary>
        public LogTransactionRequest(string title, IAPProduct product, string packId, string logs, string userId, string transId,string price) : base()
        {
            this.userId = userId;
            this.logs = logs;
            this.packId = packId;
            this.transId = transId;
            this.price = price;
            this.logs = logs;
            this.product = product;
            this.title = title;
        }

        public override void BeforeSend()
        {
            JSONObject json = new JSONObject();
            json.AddField("os", "Android");
            json.AddField("systemInfo", SystemInfo.operatingSystem);
            json.AddField("deviceName", SystemInfo.deviceName);
            json.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
            json.AddField("appVersion", NativePlatform.Instance.GetAppVersion());
            json.AddField("packId", packId);
            json.AddField("userId", userId);
            json.AddField("transId", transId);
            json.AddField("price", price);
            // The diamond count comes from the product's coin value, while price is posted as the
            // string it was given.
            json.AddField("diamondQuantity", product.coin);
            json.AddField("productTitle", title);
            AddField("data", json.ToString());


        }

        protected override string CustomRoot
        {
            get { return HTTPRequestManager.ServerRoot; }
        }


        public override string Route
        {
            get { return "log_purchase"; }

        }

        protected override bool RequireAuthorization{ get { return false; }}

        public override HTTPMethods Method { get { return HTTPMethods.POST; } }

    }
}
