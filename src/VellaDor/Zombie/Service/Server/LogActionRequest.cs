/*
 * Posts a block of action log text as a single "data" form field to "log_action" under
 * HTTPRequestManager.ServerRoot, without authorization.
 */
using UnityEngine;
using VellaDor.HTTP;
using Facebook.MiniJSON;

namespace VellaDor.Zombie.Service.Server
{
    public class LogActionResponse : BaseResponse
    {

        public string status;
    }

    public class LogActionRequest : VellaDor.HTTP.BaseRequest<LogActionResponse,LogActionRequest>
    {
        /// <summary>
        /// LogActionService passes a JSON array of up to ten LogActionData entries here, and the
        /// string is posted as it is.
        /// </summary>
        public string logData;

        public LogActionRequest(string logData) : base()
        {
            this.logData = logData;
        }

        public override void BeforeSend()
        {
           AddField("data", logData);
        }

        protected override string CustomRoot
        {
            get { return HTTPRequestManager.ServerRoot; }
        }


        public override string Route
        {
            get { return "log_action"; }
            
        }

        protected override bool RequireAuthorization{ get { return false; }}

        public override HTTPMethods Method { get { return HTTPMethods.POST; } }

    }
}
