/*
 * HTTP handler that answers scripted date questions. The "action" request value names a public
 * void instance method taking an HttpContext, and ProcessRequest finds and invokes that method by
 * reflection. Each action turns millisecond timestamps into local DateTime values with
 * ConvertTime, passes the working-day calculation to bllManufacture and writes a plain-text
 * result.
 */
using ALSAREL.Component.Tools.DotNetJson;
using ALSAREL.Core.Bussiness.MMS;
using System;
using System.Web;

namespace ALSAREL.Site.MMS
{
    public class ComputerDate : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // A missing action throws here, since ToString is called on null.
            string method = context.Request["action"].ToString();
            // The lookup needs the exact, case-sensitive name and a single HttpContext parameter,
            // limited to public instance methods declared on this class.
            System.Reflection.MethodInfo mi = this.GetType().GetMethod(method,
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly,
                null, new Type[] { typeof(HttpContext) }, null);
            // Unknown names, non-void methods and ProcessRequest itself are ignored, which leaves
            // an empty response.
            if (mi != null && mi.ReturnType == typeof(void) && mi.Name != "ProcessRequest")
            {
                mi.Invoke(this, new object[] { context });
            }
        }

        public DateTime ConvertTime(long milliTime)
        {
            // Adds the epoch ticks, then the milliseconds times 10,000 ticks, then the whole hours
            // of the server's current UTC offset. For example, 3,600,000 ms becomes one hour after
            // the epoch, then 8 more hours on a UTC+8 server. Any minutes in the offset are not
            // added.
            long ticks = new DateTime(1970, 1, 1).Ticks + milliTime * 10000L
                + TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours * 3600 * 10000000L;
            return new DateTime(ticks);
        }

        /// <summary>
        /// 是否是节假日
        /// </summary>
        /// <param name="context"></param>
        public void IsHoliday(System.Web.HttpContext context)
        {
            DateTime dt = ConvertTime(long.Parse(context.Request["dateTime"]));
            bllManufacture mf = new bllManufacture();
            string isHoliday = "";
            // The response flag is "true" when IsWorkDay reports that the date is not a working
            // day.
            if (mf.IsWorkDay(dt))
            {
                isHoliday = "false";
            }
            else
            {
                isHoliday = "true";
            }
            // The flag is passed to h<string>, and that object is serialized to JSON.
            h<string> h = new h<string>(isHoliday);
            string jsonStr = JsonHelper.ObjectToJson(h);
            context.Response.Write(jsonStr);
        }

        /// <summary>
        /// 计算截止日期依据"开始日期+时长(h)"
        /// </summary>
        /// <param name="context"></param>
        public void computeEndByDuration(System.Web.HttpContext context)
        {
            DateTime dt = ConvertTime(long.Parse(context.Request["date"]));
            // recomputeDuration passes the same everyDayHour of 1, so both actions hand
            // bllManufacture the same day length.
            decimal everyDayHour = decimal.One;
            decimal duration = decimal.Parse(context.Request["duration"]);
            bllManufacture mf = new bllManufacture();
            DateTime endDt = mf.GetEndDate(dt, everyDayHour, duration);
            // The DateTime is written with the server culture's default ToString format, not as a
            // millisecond timestamp.
            context.Response.Write(endDt);
        }

        /// <summary>
        /// 计算服务时长(h)，以"日"为起算单位
        /// </summary>
        /// <param name="context"></param>
        public void recomputeDuration(System.Web.HttpContext context)
        {
            DateTime dt = ConvertTime(long.Parse(context.Request["startDate"]));
            DateTime dt2 = ConvertTime(long.Parse(context.Request["endDate"]));
            decimal everyDayHour = decimal.One;
            bllManufacture mf = new bllManufacture();
            decimal solveTimeHour = mf.GetDateDuration(dt, dt2, everyDayHour);
            context.Response.Write(solveTimeHour);
        }
        /// <summary>
        /// Returns false, so ASP.NET does not reuse one handler instance across requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
