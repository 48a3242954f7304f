/*
 * Resolves physical folders for archived files and deletes archive records together with their
 * stored files, using bllArchives for record access. GetArchivesUploadPath builds the folder from
 * the VirtualDMSFileRoot app setting. DelArchives uses that folder to find the file named after
 * the record's pf_id, removes it, then deletes the record.
 */
using System;
using System.IO;
using System.Web;

using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.WIS
{
    public class FileHelper
    {
        public FileHelper()
        {
        }
        public static readonly string AttachmentsRoot = "DMS/Attachments";
        public static readonly string ArchivesRoot = "DMS/Archives";

        /// <summary>
        /// 得到文件夹物理路径
        /// 没有路径则创建一个文件夹
        /// </summary>
        /// <param name="subPath"></param>
        /// <param name="isCreate"></param>
        /// <returns></returns>
        public static string GetArchivesUploadPath(string subPath, bool isCreate)
        {
            string returnPath = "";
            string path = "";
            // Without the VirtualDMSFileRoot setting the path stays empty, no folder is created,
            // and an empty string is returned. With the setting "Files" and subPath "A", the
            // result is the physical path of ~/Files/A.
            if (System.Configuration.ConfigurationManager.AppSettings["VirtualDMSFileRoot"] != null)
            {

                path = System.Configuration.ConfigurationManager.AppSettings["VirtualDMSFileRoot"];
                returnPath = HttpContext.Current.Server.MapPath("~/" + path + "/" + subPath);


            }
            try
            {
                if (!string.IsNullOrEmpty(returnPath) && !Directory.Exists(returnPath) && isCreate)
                {
                    Directory.CreateDirectory(returnPath);
                }
                return returnPath;
            }
            catch (Exception ex)
            {
                // Any failure while checking or creating the folder returns null instead of a
                // path.
                return null;
            }
            finally
            {


            }
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public static bool DelArchives(int fileID)
        {
            bllArchives bll = new bllArchives();
            ALSAREL.Core.Model.WIS_productfile m = bll.GetOne(fileID);
            if (m == null)
            {
                return false;
            }
            else
            {

                // The stored file sits in the record's path folder and is named by the record's
                // pf_id. A missing file is skipped, and the record is still deleted.
                string path = GetArchivesUploadPath(m.path, false) + "/" + m.pf_id;
                if (File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }


                return bll.Delete(m);
            }
        }

        public static System.Data.DataTable GetArchives(string objectID)
        {
            bllArchives bll = new bllArchives();
            return bll.GetTables(objectID);
        }
    }
}
