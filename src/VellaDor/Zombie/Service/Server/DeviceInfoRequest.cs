/*
 * Posts this device's operating system, name and unique identifier to "deviceInfo" without
 * authorization; the reply carries a status code and a message string.
 */
using UnityEngine;
using VellaDor.HTTP;
using Facebook.MiniJSON;

namespace VellaDor.Zombie.Service.Server
{
    public class DeviceInfoRespone : BaseResponse
    {
        public string statusCode;
        public int code;
        public string message;
    }

    public class DeviceInfoRequest : BaseRequest<DeviceInfoRespone, DeviceInfoRequest>
    {


        public DeviceInfoRequest()
            : base()
        {

        }

        public override void BeforeSend()
        {
            // The OS field is always "Android" whatever the platform, while the other three are
            // read from SystemInfo when the request is sent, not when it is built.
            AddField("sys_os", "Android");
            AddField("sys_version", SystemInfo.operatingSystem);
            AddField("sys_name", SystemInfo.deviceName);
            AddField("sys_uid", SystemInfo.deviceUniqueIdentifier);

        }

        protected override bool RequireAuthorization{ get { return false; }}
        public override string Route
        {
            get { return "deviceInfo"; }
        }

        public override HTTPMethods Method { get { return HTTPMethods.POST; } }
    }
}
