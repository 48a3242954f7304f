/*
 * Sends a file to the browser as a download. With query flag "1", the type value is taken as an
 * attachment id, and the stored file is located under the configured DMS root via
 * GetAttachmentUploadPath and streamed from disk. Otherwise type picks one of the fixed import
 * templates under ~/Download.
 */
using ALSAREL.Core.Bussiness.DMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class Download : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string type = Request.QueryString["type"];
            DownloadFile(type);
        }
        protected void DownloadFile(string Type)
        {
            string filename = "";
            string filepath = "";
            if (Request.QueryString["flag"].ToString() == "1")
            {
                bllAttachment bllAttachment = new bllAttachment();
                // ASP.NET query-string lookups ignore case, so this reads the same value that
                // Page_Load passed in as type.
                DMS_ATTACHMENT model = bllAttachment.GetOne(Request.QueryString["Type"]);
                if (model == null) return;
                string extension = Path.GetExtension(model.FILE_NAME);//获取后缀
                // Files are stored under their FILE_ID with the original extension: FILE_NAME
                // "plan.xls" and FILE_ID "abc" give ".../abc.xls" inside the FILE_PATH folder.
                string filepaths = GetAttachmentUploadPath(model.FILE_PATH, false) + "/" + model.FILE_ID + extension;
                if (File.Exists(filepaths))
                {
                    using (FileStream fs = new FileStream(filepaths, FileMode.Open))
                    {
                        // The whole file is read into memory before any header is written.
                        byte[] files = new byte[(int)fs.Length];
                        fs.Read(files, 0, files.Length);
                        fs.Close();
                        Response.ContentType = "application/octet-stream";
                        // The browser is offered the original file name, not the stored id,
                        // URL-encoded as UTF-8 here, while the templates below use
                        // Encoding.Default.
                        Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(model.FILE_NAME, System.Text.Encoding.UTF8));
                        Response.BinaryWrite(files);
                        Response.Flush();
                        // Response.End stops the page here, so nothing else is written after the
                        // file bytes.
                        Response.End();
                    }
                }
                else
                {
                    Response.Write("<script languge='javascript'> alert('文件已被删除或移动！');</script>");
                }

            }
            else
            {
                switch (Type)
                {
                    case "Device":
                        filename = "设备导入模板.xls";
                        filepath = "~/Download/设备导入模板.xls";
                        break;
                    case "DeviceSort":
                        filename = "设备分类导入模板.xls";
                        filepath = "~/Download/设备分类导入模板.xls";
                        break;
                    case "Instrument":
                        filename = "计量器具导入模板.xls";
                        filepath = "~/Download/计量器具导入模板.xls";
                        break;
                }


                Response.Clear();
                Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(filename, Encoding.Default));
                Response.ContentType = "application/octet-stream";
                Response.TransmitFile(Server.MapPath(filepath));
                Response.End();
            }
        }

        /// <summary>
        /// Maps VirtualDMSFileRoot plus subPath to a physical folder; for example, root "Files" and
        /// subPath "docs" give MapPath("~/Files/docs"). It returns an empty string when the setting
        /// is absent and null if checking or creating the folder throws. The folder is created only
        /// when isCreate is true.
        /// </summary>
        public static string GetAttachmentUploadPath(string subPath, bool isCreate)
        {
            string physicalPath = "";
            string virtualRoot = "";
            if (ConfigurationManager.AppSettings["VirtualDMSFileRoot"] != null)
            {
                virtualRoot = ConfigurationManager.AppSettings["VirtualDMSFileRoot"];
                physicalPath = HttpContext.Current.Server.MapPath("~/" + virtualRoot + "/" + subPath);
            }
            try
            {
                if (!string.IsNullOrEmpty(physicalPath) && !Directory.Exists(physicalPath) && isCreate)
                {
                    Directory.CreateDirectory(physicalPath);
                }
                return physicalPath;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }


}
