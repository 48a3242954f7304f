/*
 * Answers the device picker's remote requests. It reads start, limit, sort, dir and query from the
 * request, defaulting to the first 10 unsorted, unfiltered devices. It gets that page from
 * DeviceClass.PlantsPaging and writes it as a script object with total and device members.
 */
using System.Web;
using Ext.Net;
using System.Web.UI;
using System.Web.SessionState;


namespace ALSAREL.Site.UserControls.Device
{
    /// <summary>
    /// DeviceHandler 的摘要说明
    /// </summary>
    public class DeviceHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/json";
            int start = 0;
            int limit = 10;
            string sort = string.Empty;
            string dir = string.Empty;
            string filter = string.Empty;

            if (!string.IsNullOrEmpty(context.Request["start"]))
            {
                // A non-numeric start or limit makes int.Parse throw.
                start = int.Parse(context.Request["start"]);
            }
            if (!string.IsNullOrEmpty(context.Request["limit"]))
            {
                limit = int.Parse(context.Request["limit"]);
            }
            if (!string.IsNullOrEmpty(context.Request["sort"]))
            {
                sort = context.Request["sort"];
            }
            if (!string.IsNullOrEmpty(context.Request["dir"]))
            {
                dir = context.Request["dir"];
            }

            if (!string.IsNullOrEmpty(context.Request["query"]))
            {
                filter = context.Request["query"];
            }

            Ext.Net.Paging<DeviceClass.DeviceItem> devices = DeviceClass.PlantsPaging(start, limit, sort, dir, filter);
            // Doubled braces escape the literal ones. For 25 devices the output reads
            // {total:25,'device':[...]}, with an unquoted key and single quotes rather than strict
            // JSON.
            context.Response.Write(string.Format("{{total:{1},'device':{0}}}", JSON.Serialize(devices.Data), devices.TotalRecords));

        }


        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
