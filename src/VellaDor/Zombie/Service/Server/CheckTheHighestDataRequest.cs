/*
 * Posts a user's id, device id, level and gas value to "checkTheHighestData" without
 * authorization, asking whether this is the highest data the server holds. The answer arrives in
 * the nested HighestDataMessage as the isHighest and isError flags.
 */
using UnityEngine;
using VellaDor.HTTP;
using Facebook.MiniJSON;

namespace VellaDor.Zombie.Service.Server
{
    public class HighestDataMessage : BaseResponse
    {
        public bool isHighest;
        public bool isError;
    }

    public class CheckTheHighestDataResponse : BaseResponse
    {
        public string statusCode;
        public int code;
        public HighestDataMessage message { get; set; }
    }

    public class CheckTheHighestDataRequest : BaseRequest<CheckTheHighestDataResponse, CheckTheHighestDataRequest>
    {
        string deviceID;
        string userId;
        string gas;
        int level;

        public CheckTheHighestDataRequest(string userId, string deviceId, int level, string gas)
        {
            this.deviceID = deviceId;
            this.userId = userId;
            this.level = level;
            this.gas = gas;
        }

        /// <summary>
        /// Form fields are added only at send time, from the values the constructor stored; level
        /// goes in as an int, while the other three are strings.
        /// </summary>
        public override void BeforeSend()
        {
            AddField("userID", userId);
            AddField("deviceID", this.deviceID);
            AddField("level", this.level);
            AddField("gas", this.gas);
        }

        protected override bool RequireAuthorization{ get { return false; }}
        public override string Route
        {
            get { return "checkTheHighestData"; }
        }

        public override HTTPMethods Method { get { return HTTPMethods.POST; } }
    }
}
