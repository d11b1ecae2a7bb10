/*
 * Describes a GET health check against the "synchronize/ping" route. It sends no fields and needs
 * no authorization, and its reply is read into PingRespone, whose only field is a status string.
 */
using UnityEngine;
namespace VellaDor.HTTP
{
    public class PingRespone : BaseResponse
    {
        public string status;
    }

    public class PingRequest : BaseRequest<PingRespone, PingRequest>
    {
        public PingRequest()
            : base()
        {

        }

        protected override bool RequireAuthorization{ get { return false; }}
        public override HTTPMethods Method { get { return HTTPMethods.GET; } }

        public override string Route
        {
            get { return "synchronize/ping"; }
        }

        public override void BeforeSend()
        {
        }
    }
}
