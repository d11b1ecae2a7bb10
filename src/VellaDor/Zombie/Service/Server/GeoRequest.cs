/*
 * Fetches the caller's location with a GET on the route "json" under HTTPRequestManager.ServerRoot
 * instead of the default root, without authorization; the snake_case response fields are named
 * after the keys they are read from.
 */
using UnityEngine;
using VellaDor.HTTP;
using Facebook.MiniJSON;

namespace VellaDor.Zombie.Service.Server
{
    public class GeoRespone : BaseResponse
    {

        public string ip;
        public string country_code;
        public string country_name;
        public string region_code;
        public string region_name;
        public string city;
        public string time_zone;

        /// <summary>
        /// Shows only ip and city, and leaves the region, country and time zone fields out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[GeoRequest: ip={0}, City={1}]", ip, city);
        }
    }
    public class GeoRequest : VellaDor.HTTP.BaseRequest<GeoRespone,GeoRequest>
    {

        public GeoRequest() : base(){}

        public override HTTPMethods Method { get { return HTTPMethods.GET; } }

        public override string Route
        {
            get { return "json"; }
        }

        protected override string CustomRoot
        {
            get { return HTTPRequestManager.ServerRoot; }
        }

        protected override bool RequireAuthorization{ get { return false; }}
        public override void BeforeSend()
        {
        }
    }
}
