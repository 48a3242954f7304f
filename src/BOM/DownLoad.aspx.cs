/*
 * Serves the material import template by redirecting to a fixed file under ~/Download chosen by
 * the type query value. It also offers a static helper that maps a configured virtual root plus a
 * sub-folder to a physical folder, creating that folder on request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Configuration;

namespace ALSAREL.Site.BOM
{
    #region 公共下载文件页面
    /// <summary>
    /// 公共下载文件页面
    /// </summary>
    public partial class DownLoad : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {            
            string sType = Request.QueryString["type"];
            DownloadFile(sType);

        }
        /// <summary>
        /// 根据下载类型生成，生成模板。
        /// </summary>
        /// <param name="FileId">类型：       meterial:物料导入模板</param>
        protected void DownloadFile(string FileId)
        {
            string fileName = "";
            string path = "";
            // Only the value meterial is mapped; any other type leaves path as an empty string
            // before the redirect.
            switch (FileId)
            {
                case "meterial": fileName = "物料导入模板.xls";
                    path = "~/Download/物料导入模板.xls";
                    break;

            }
            Response.Redirect(path);
        }


        /// <summary>
        /// 获取存储文件的文件夹
        /// </summary>
        /// <returns></returns>
        public static string GetAttachmentUploadPath(string subPath, bool isCreate)
        {
            string fullPath = "";             //物理目录
            string relativePath = "";         //虚拟目录
            int virtualPathLength = 0;
            // Without the VirtualDMSFileRoot setting fullPath stays empty, so nothing is created
            // and the empty string is returned.
            if (ConfigurationManager.AppSettings["VirtualDMSFileRoot"] != null)
            {
                //本地虚拟的url  
                relativePath = ConfigurationManager.AppSettings["VirtualDMSFileRoot"];

                //物理目录
                fullPath = HttpContext.Current.Server.MapPath("~/" + relativePath + "/" + subPath);

            }

            try
            {
                // The folder is created only when isCreate is true and it does not exist yet; an
                // exception while creating it makes the method return null instead of the path.
                if ((!string.IsNullOrEmpty(fullPath) && !System.IO.Directory.Exists(fullPath)) && isCreate)
                {
                    System.IO.Directory.CreateDirectory(fullPath);
                }


                return fullPath;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
            }
        }
    }
    #endregion 公共下载文件页面
}
