/*
 * Maps archive paths under the VirtualDMSFileRoot setting to physical locations and pairs
 * bllArchives records with their files on disk. DeleteArchives calls GetArchivesUploadPath with
 * creation off to turn a record's stored path into a file path, then removes the file before the
 * record.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Data;

namespace ALSAREL.Site.UserControls
{
    public class FileHelp
    {
        public static readonly string ArchivesRoot = "DMS/Archives";
        public FileHelp()
        { }

        /// <summary>
        /// 获取附件上传文件的目录
        /// </summary>
        /// <param name="subPath">子目录</param>
        /// <param name="isCreate">指定路径不存在时，是否创建目录</param>
        /// <returns></returns>
        public static string GetArchivesUploadPath(string subPath, bool isCreate)
        {
            string path = "";
            string virtualFileRoot = "";

            // Without the setting, path stays "" and is returned unchanged, because the creation
            // step skips empty paths.
            if (ConfigurationManager.AppSettings["VirtualDMSFileRoot"] != null)
            {
                virtualFileRoot = ConfigurationManager.AppSettings["VirtualDMSFileRoot"];
                path = HttpContext.Current.Server.MapPath("~/" + virtualFileRoot + "/" + subPath);
            }

            // Only the existence check and directory creation are inside the try, so a failure
            // there returns null; an error from MapPath still propagates.
            try
            {
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path) && isCreate)
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool DeleteArchives(int fileID)
        {
            bllArchives bll = new bllArchives();
            WIS_productfile info = bll.GetOne(fileID);

            if (info == null) return false;

            // File.Exists is false for a null or empty path, so when the setting is missing only
            // the record is deleted.
            string file = GetArchivesUploadPath(info.path, false);

            if (File.Exists(file))
            {
                File.Delete(file);
            }

            // The file is removed first, so if the record delete returns false the file is already
            // gone.
            return bll.Delete(info);
        }

        public static DataTable GetArchives(string objectID)
        {
            bllArchives bll = new bllArchives();
            return bll.GetTables(objectID);
        }
    }
}
