/*
 * Maps stored DMS files to physical paths under the folder named by the VirtualDMSFileRoot app
 * setting, and uses bllAttachment and bllArchives to download, zip, delete and list attachment and
 * archive records. Each attachment operation loads the record by ID and builds the file path as
 * the resolved FILE_PATH folder plus FILE_ID and the extension of FILE_NAME, then acts on that
 * file. The download methods write straight to the page's Response and end it. The path helpers
 * call HttpContext.Current, so they only work inside a request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Configuration;
using ALSAREL.Core.Bussiness.DMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;

namespace ALSAREL.Site.UserControls
{
    /// <summary>
    /// 文件上传下载的服务器端类
    /// </summary>
    public class FileHelper
    {
        public FileHelper()
        { }

        public static readonly String AttachmentsRoot = "DMS/Attachments";
        public static readonly String ArchivesRoot = "DMS/Archives";

        /// <summary>
        /// 获取附件上传目录
        /// </summary>
        /// <param name="subPath"></param>
        /// <param name="isCreate"></param>
        /// <returns></returns>
        public static string GetAttachmentUploadPath(string subPath, bool isCreate)
        {
            string uploadRoot = "";
            string virtualUploadRoot = "";
            // If the setting is missing, uploadRoot stays "" and is returned as is, so callers can
            // receive "", a path or null. Example: setting "Files", subPath "docs/a" maps
            // "~/Files/docs/a" to its physical folder.
            if (ConfigurationManager.AppSettings["VirtualDMSFileRoot"] != null)
            {
                virtualUploadRoot = ConfigurationManager.AppSettings["VirtualDMSFileRoot"];
                uploadRoot = HttpContext.Current.Server.MapPath("~/" + virtualUploadRoot + "/" + subPath);
            }

            try
            {
                //如果目录不存在不存在，则创建
                if (!string.IsNullOrEmpty(uploadRoot) && !Directory.Exists(uploadRoot) && isCreate)
                {
                    Directory.CreateDirectory(uploadRoot);
                }
                //返回上传文件目录
                return uploadRoot;
            }
            catch (Exception)
            {
                // A failure from Directory.Exists or CreateDirectory becomes null instead of an
                // exception.
                return null;
            }
            finally
            {

            }
        }

        /// <summary>
        /// 上传根目录之下的子目录（物理路径）；出了上传根目录时为 null
        /// </summary>
        /// <param name="subPath"></param>
        /// <returns></returns>
        public static string GetUploadSubPath(string subPath)
        {
            // The root gets exactly one trailing separator, so the prefix check below cannot match
            // a sibling folder whose name merely starts with the root's name.
            string uploadRoot = Path.GetFullPath(GetAttachmentUploadPath("", true)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Leading slashes are trimmed so Combine does not treat subPath as rooted and drop
            // uploadRoot; GetFullPath then resolves ".." segments.
            string path = Path.GetFullPath(Path.Combine(uploadRoot, subPath.TrimStart('/', '\\')));
            // The separator is appended so an empty subPath, which resolves to the root itself,
            // still passes. Example: root "C:\site\Files\" and subPath "../x" give "C:\site\x",
            // which fails the check and returns null.
            return (path + Path.DirectorySeparatorChar).StartsWith(uploadRoot) ? path : null;
        }

        /// <summary>
        /// 下载附件
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="page"></param>
        public static void DownLoadAttachment(string fileID, System.Web.UI.Page page)
        {
            bllAttachment bllAttachment = new bllAttachment();
            DMS_ATTACHMENT model = bllAttachment.GetOne(fileID);
            //附件不存在
            if (model == null)
            {
                // An unknown ID returns without writing anything to the response.
                return;
            }

            //附件真实名称
            string extension = Path.GetExtension(model.FILE_NAME);
            // Files are stored as FILE_ID plus the original extension, e.g. FILE_NAME "report.pdf"
            // and FILE_ID "abc" give ".../abc.pdf"; FILE_NAME is only used for the download name.
            string attachmentPhysicsPath = GetAttachmentUploadPath(model.FILE_PATH, false) + "/" + model.FILE_ID + extension;
            if (File.Exists(attachmentPhysicsPath))
            {
                using (FileStream iStream = new FileStream(attachmentPhysicsPath, FileMode.Open))
                {
                    // The whole file is read into a single buffer before anything is written to
                    // the response.
                    byte[] fileContent = new byte[((int)iStream.Length)];
                    iStream.Read(fileContent, 0, fileContent.Length);
                    iStream.Close();
                    page.Response.ContentType = "application/octet-stream";
                    // The name is URL-encoded as UTF-8 so non-ASCII file names survive in the
                    // header.
                    page.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(model.FILE_NAME, Encoding.UTF8));
                    page.Response.BinaryWrite(fileContent);
                    page.Response.Flush();
                    // Response.End stops further page processing once the file has been sent.
                    page.Response.End();
                }
            }
            else
            {
                // A missing file writes an alert script into the page output instead of a
                // download.
                page.Response.Write("<script languge='javascript'> alert('文件已被删除或移动！');</script>");                
            }
        }


        /// <summary>
        /// 打包下载附件
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="fileIDs"></param>
        public static void DownLoadAttachmentsPackage(string packageName, List<string> fileIDs, System.Web.UI.Page page)
        {
            bllAttachment bllAttachment = new bllAttachment();

            // Zip entry names are encoded with the GBK code page, set process-wide through
            // ZipStrings.CodePage below.
            Encoding code = Encoding.GetEncoding("gbk");
            if (string.IsNullOrEmpty(packageName))
            {
                // A timestamp suffix keeps package names distinct, e.g.
                // "Attachments_20240101120000.zip" when no name is given.
                packageName = "Attachments_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip";
            }
            else
            {
                packageName = packageName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip";
            }
            byte[] fileBytes = null;
            ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = code.CodePage;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ICSharpCode.SharpZipLib.Zip.ZipFile packageFile = ICSharpCode.SharpZipLib.Zip.ZipFile.Create(ms))
                {
                    // Entries added between BeginUpdate and CommitUpdate are only written into ms
                    // at commit.
                    packageFile.BeginUpdate();

                    foreach (string fileID in fileIDs)
                    {
                        //附件不存在
                        DMS_ATTACHMENT model = bllAttachment.GetOne(fileID);
                        if (model == null)
                        {
                            // Unknown IDs and missing files are skipped silently, so the package
                            // can contain fewer entries than requested, or none.
                            continue;
                        }
                        //附件真实名称
                        string extension = Path.GetExtension(model.FILE_NAME);
                        string attachmentPhysicsPath = GetAttachmentUploadPath(model.FILE_PATH, false) + "/" + model.FILE_ID + extension;
                        if (File.Exists(attachmentPhysicsPath))
                        {
                            // Each entry is named by the original FILE_NAME rather than the stored
                            // FILE_ID name.
                            packageFile.Add(attachmentPhysicsPath, model.FILE_NAME);
                        }
                    }
                    packageFile.CommitUpdate();
                    fileBytes = new byte[ms.Length];
                    // The stream is rewound after the commit and copied out while the ZipFile and
                    // stream are still open.
                    ms.Position = 0;
                    ms.Read(fileBytes, 0, fileBytes.Length);
                }
            }
            page.Response.ContentEncoding = System.Text.Encoding.UTF8;
            page.Response.AddHeader("content-disposition", "attachment;filename=" + HttpUtility.UrlEncode(packageName, Encoding.UTF8));
            page.Response.ContentType = "application/x-msdownload;Charset=utf-8";
            page.Response.BinaryWrite(fileBytes);
            page.Response.Flush();
            page.Response.End();
        }


        ///<summary>
        /// 删除附件
        /// </summary>
        /// <param name="fileID"></param>
        public static bool DeleteAttachment(string fileID)
        {
            // The physical file is removed before the record; if bllAttachment.Delete then fails,
            // the file is already gone.
            bllAttachment bllAttachment = new bllAttachment();
            DMS_ATTACHMENT model = bllAttachment.GetOne(fileID);
            //附件不存在
            if (model == null)
            {
                // False means no record was found; a record whose file is missing is still
                // deleted.
                return false;
            }

            //附件真实名称
            string extension = Path.GetExtension(model.FILE_NAME);
            string attachmentPhysicsPath = GetAttachmentUploadPath(model.FILE_PATH, false) + "/" + model.FILE_ID + extension;
            if (File.Exists(attachmentPhysicsPath))
            {
                File.Delete(attachmentPhysicsPath);
            }

            return bllAttachment.Delete(model);
        }

        /// <summary>
        /// 获取附件的记录
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetAttachments(string objectID, int type)
        {
            // A plain pass-through to the business layer, filtered by object ID and type.
            ALSAREL.Core.Bussiness.DMS.bllAttachment bllAttachment = new ALSAREL.Core.Bussiness.DMS.bllAttachment();
            return bllAttachment.GetTables(objectID, type);
        }

        /// <summary>
        /// 获取归档的上传目录
        /// </summary>
        /// <param name="subPath"></param>
        /// <param name="isCreate"></param>
        /// <returns></returns>
        public static string GetArchivesUploadPath(string subPath, bool isCreate)
        {
            // The logic matches GetAttachmentUploadPath and reads the same VirtualDMSFileRoot
            // setting.
            string uploadRoot = "";
            string virtualUploadRoot = "";
            if (ConfigurationManager.AppSettings["VirtualDMSFileRoot"] != null)
            {
                virtualUploadRoot = ConfigurationManager.AppSettings["VirtualDMSFileRoot"];
                uploadRoot = HttpContext.Current.Server.MapPath("~/" + virtualUploadRoot + "/" + subPath);
            }

            try
            {
                //如果目录不存在不存在，则创建
                if (!string.IsNullOrEmpty(uploadRoot) && !Directory.Exists(uploadRoot) && isCreate)
                {
                    Directory.CreateDirectory(uploadRoot);
                }
                //返回上传文件目录
                return uploadRoot;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {

            }
        }

        /// <summary>
        /// 删除归档
        /// </summary>
        /// <param name="fileID"></param>
        public static bool DeleteArchives(int fileID)
        {
            ALSAREL.Core.Bussiness.bllArchives bllArchives = new ALSAREL.Core.Bussiness.bllArchives();
            WIS_productfile model = bllArchives.GetOne(fileID);
            //附件不存在
            if (model == null)
            {
                return false;
            }

            //附件真实名称
            string archivesfilePath = GetArchivesUploadPath(model.path, false);

            if (File.Exists(archivesfilePath))
            {
                File.Delete(archivesfilePath);
            }

            // The result reflects only the record deletion, whether or not a file existed.
            return bllArchives.Delete(model);
        }

        /// <summary>
        /// 获取附件的记录
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetArchives(string objectID)
        {
            // Returns the archive records for objectID straight from bllArchives.
            ALSAREL.Core.Bussiness.bllArchives bllArchives = new ALSAREL.Core.Bussiness.bllArchives();
            return bllArchives.GetTables(objectID);
        }
    }
}
