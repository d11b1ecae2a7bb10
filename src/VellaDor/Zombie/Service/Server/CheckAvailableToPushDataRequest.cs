/*
 * Asks with a GET, without authorization, whether a user's data may be pushed from a given device;
 * both ids go into the route path, and the answer is the boolean message of the response.
 */
using UnityEngine;
using VellaDor.HTTP;
using Facebook.MiniJSON;

namespace VellaDor.Zombie.Service.Server
{
    public class CheckAvailableToPushDataResponse : BaseResponse
    {
        public string statusCode;
        public int code;
        public bool message;
    }

    public class CheckAvailableToPushDataRequest : BaseRequest<CheckAvailableToPushDataResponse, CheckAvailableToPushDataRequest>
    {
        string deviceID;
        string userId;
        /// <summary>
        /// Arguments are the user id and then the device id, which is also their order in the
        /// route, for example "checkAvailableToPushData/u1/d1".
        /// </summary>
        public CheckAvailableToPushDataRequest(string userId, string deviceId)
        {
            this.deviceID = deviceId;
            this.userId = userId;
        }

        public override void BeforeSend()
        {
        }

        protected override bool RequireAuthorization{ get { return false; }}
        public override string Route
        {
            get { return "checkAvailableToPushData/" + userId + "/" + this.deviceID; }
        }

        public override HTTPMethods Method { get { return HTTPMethods.GET; } }
    }
}
