/*
 * Asks the server for the latest app version with a GET on the fixed "appVersion/android" route;
 * the reply's nested Message carries latestVersion as a float.
 */
using VellaDor.HTTP;

namespace VellaDor.Zombie.Service.Server
{
    public class Message : BaseResponse
    {
        /// <summary>
        /// The attribute does not set the field, so latestVersion starts at 0 unless the
        /// deserializer applies the default.
        /// </summary>
        [System.ComponentModel.DefaultValue(1.0)]
        public float latestVersion;
    }
    public class AppVersionResponse : BaseResponse
    {
        public string statusCode;
        public int code;
        public Message message;
    }
    public class AppVersionRequest : BaseRequest<AppVersionResponse, AppVersionRequest>
    {
        public AppVersionRequest()
            : base()
        {
            
        }

        public override void BeforeSend()
        {
        }

        public override string Route { get { 
				string oss = "android";
			return "appVersion/" + oss; }
		}
        public override HTTPMethods Method { get { return HTTPMethods.GET; } }
    }
        
}
