/*
 * Streams a file under the folder named by the VirtualDMSFileRoot setting to the browser as an
 * attachment download. The download name comes from fileName and the location from filePath. The
 * requested path is resolved to a full path and served only when it lies inside the root folder
 * and exists; otherwise the response ends with no body.
 */
using ALSAREL.Core.Model;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.SessionState;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.UserControls
{
    public class FileDownloadHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string virtualFileRoot = "";

            if (ConfigurationManager.AppSettings["VirtualDMSFileRoot"] != null)
            {
                virtualFileRoot = ConfigurationManager.AppSettings["VirtualDMSFileRoot"];
                string fileName = context.Request.Params["fileName"];
                string filePath = context.Request.Params["filePath"];
                context.Response.ContentType = "application/octet-stream";
                context.Response.AddHeader("content-disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName));
                // Both paths go through Path.GetFullPath, so "." and ".." segments are collapsed
                // before the comparison; with root C:\site\DMS, filePath "../a.txt" resolves to
                // C:\site\a.txt.
                string root = Path.GetFullPath(context.Server.MapPath("~/" + virtualFileRoot));
                string file = Path.GetFullPath(context.Server.MapPath("~/" + virtualFileRoot + "/" + filePath));
                string rootPrefix = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!file.StartsWith(rootPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                if (File.Exists(file))
                {
                    context.Response.TransmitFile(file);
                    context.Response.End();
                }
            }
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
