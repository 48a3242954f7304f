/*
 * Serves a report through a remote report server whose host comes from ReportConfig.IPProt. On the
 * first load, DownLoadType inspects the page's own query string. When the query names a word, pdf,
 * image or excel format, the browser is redirected to the report server with that same query
 * string. Otherwise GetReportData fetches the report's HTML on the server side and writes it
 * straight into the response, or writes a retry-later message when the server returns its "lic"
 * page.
 */
using ALSAREL.Core.Bussiness;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ALSAREL.Site.Report
{
    public partial class RedirectFine : System.Web.UI.Page
    {
        ReportConfig reportConfig = new ReportConfig();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET does the work; postbacks render just the page's own form.
            if (!IsPostBack)
            {
                // The raw query string is passed in, so a format= parameter anywhere in it is
                // found.
                DownLoadType Download = new DownLoadType(Request.QueryString.ToString());
                if (Download.IsDownLoad)
                {
                    string urlReportByDown = "http://" + reportConfig.IPProt + "/WebReport/ReportServer?" + Request.QueryString?.ToString();
                    // Replace is case-sensitive, so only the lower-case encoded "%2fReportServer"
                    // is stripped from the forwarded query.
                    urlReportByDown = urlReportByDown.Replace("%2fReportServer", "");
                    Response.Redirect(urlReportByDown);
                }
                else
                {
                    string ReportString = GetReportData();
                    if (!string.IsNullOrEmpty(ReportString))
                        Response.Write(ReportString);
                }
            }
        }

        public string GetReportData()
        {
            string ReportHtml = "";
            string urlReport = "http://" + reportConfig.IPProt + "/WebReport/ReportServer?" + Request.QueryString?.ToString();
            urlReport = urlReport.Replace("%2fReportServer", "");
            ALSAREL.Core.Bussiness.Report Report2L = new ALSAREL.Core.Bussiness.Report(urlReport);
            ReportHtml = Report2L.GetReportHtml();
            // A page titled "lic" is treated as the server turning the request away for lack of
            // resources, and the visitor is asked to try again later.
            if (ReportHtml.IndexOf("<title>lic</title>") != -1)
                return "对不起，报表资源紧张，请稍后再试！";
            return ReportHtml;
        }

        public class DownLoadType
        {
            public string ContentType { get; set; }
            public string Suffix { get; set; }
            private bool isdownload = true;
            public bool IsDownLoad
            {
                get { return isdownload; }
                set{}
            }
            public DownLoadType(string Data)
            {
                // The checks run in this order and the first substring match wins, so a query
                // holding both format=pdf and format=excel downloads as pdf. Any other query
                // leaves isdownload false.
                if (Data.IndexOf("format=word") != -1)
                {
                    ContentType = "application/vnd.ms-word";
                    Suffix = "doc";
                }
                else if (Data.IndexOf("format=pdf") != -1)
                {
                    ContentType = "application/pdf";
                    Suffix = "pdf";
                }
                else if (Data.IndexOf("format=image") != -1)
                {
                    ContentType = "image/png";
                    Suffix = "png";
                }
                else if (Data.IndexOf("format=excel") != -1)
                {
                    ContentType = "application/vnd.ms-excel";
                    Suffix = "xls";
                }
                else
                {
                    isdownload = false;
                }
            }
        }
    }
}
