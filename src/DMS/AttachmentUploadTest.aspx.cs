/*
 * Saves uploaded attachments to disk, records each one in the attachment table, lists them in a
 * grid and streams selected ones back as downloads. Page_Load sets the storage root on every
 * request, and both the upload and the download handlers build their folders from it through
 * GetDir. Each file is saved as its generated FILE_ID plus the original extension. FILE_PATH keeps
 * only the type/date part, and GetDir rebuilds the full folder from it on download. All records
 * use the fixed object id "test" and type 1.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness.DMS;
using ALSAREL.Core.Model;
using ALSAREL.Site;
using Ext.Net;
using System;
using System.IO;

namespace DMS
{
    public partial class AttachmentUploadTest : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //自定义的附件存储路径获取
            string _root = "";
            // The configured root is used only if the setting is present and that folder already
            // exists. Otherwise files go under C:/DMS/AllFiles/Attachments.
            if (System.Configuration.ConfigurationManager.AppSettings["DMSFileRoot"] != null
                      && Directory.Exists(System.Configuration.ConfigurationManager.AppSettings["DMSFileRoot"]))
            {
                _root = System.Configuration.ConfigurationManager.AppSettings["DMSFileRoot"];
            }
            else
            {
                _root = "C:";
            }
            rootDir = _root + "/DMS/AllFiles/Attachments";         
        }

        #region 上传附件 MultiUpload1_FileUpload
        bllAttachment _bllAttachment = new bllAttachment();
        /// <summary>
        /// Set by Page_Load on each request; GetDir puts it in front of every relative path.
        /// </summary>
        string rootDir = "";
        /// <summary>
        /// Always 1 here. It is used as OBJECT_TYPE, as the first folder level and as the filter
        /// for the list.
        /// </summary>
        int type = 1;
        protected void MultiUpload1_FileUpload(object sender, FileUploadEventArgs e)
        {
            System.Web.HttpPostedFile postedFile = e.PostedFile;
            DMS_ATTACHMENT attModel = new DMS_ATTACHMENT();
            attModel.OBJECT_ID = "test";                     //工序号,工单号
            attModel.OBJECT_TYPE = type;                 //附件类型  
            attModel.FILE_NAME = postedFile.FileName;                //文件名称
            attModel.FILE_ID = CommonHelper.GetGuid;                 //附件ID
            attModel.UPLOAD_DATE = DateTime.Now;               //上传时间
            attModel.UPLOAD_USER = new LoginUserInfo().UserID;  //上传人

            // With type 1, report.pdf with generated id g is saved as rootDir/1/yyyyMMdd/g.pdf,
            // and FILE_PATH stores 1/yyyyMMdd.
            string _yyyyMMdd = DateTime.Now.ToString("yyyyMMdd");
            string _uploadDir = type + "/" + _yyyyMMdd;

            string _dir = GetDir(_uploadDir);
            // GetDir returns null when the folder can't be checked or created; the file is then
            // neither saved nor recorded.
            if (string.IsNullOrEmpty(_dir))
            {
                X.Msg.Notify("失败", "<font color='red'>目录不存在！文件名： " + e.FileName + "</font>").Show();
                return;

            }
            else {
                var fileExt = Path.GetExtension(attModel.FILE_NAME);
                postedFile.SaveAs(_dir + "/" + attModel.FILE_ID + fileExt);
            }

            attModel.FILE_PATH = _uploadDir;
            _bllAttachment.Add(attModel);
            X.Msg.Notify("成功", "<font color='green'>文件上传成功。文件名： " + e.FileName + "</font>").Show();
        }
        #endregion

        #region 获取目录 GetDir(string subPath)
        /// <summary>
        /// Returns rootDir/subPath and creates the folder if it is missing; any exception yields
        /// null.
        /// </summary>
        private string GetDir(string subPath)
        {
            string _path = rootDir + "/" + subPath;
            try
            {
                if (Directory.Exists(_path))
                {
                    return _path;
                }
                else {
                    Directory.CreateDirectory(_path);
                }
                return _path;
            }
            catch (Exception)
            {
                return null;
            }

        }
        #endregion

        #region  BindAttachment
        protected void BindAttachment(object sender, StoreReadDataEventArgs e)
        {
            // Reads back the same fixed object id and type that the upload writes.
            sreAttachment.DataSource = _bllAttachment.GetTables("test", type);
            sreAttachment.DataBind();
        }
        #endregion

        #region 下载附件 DownLoad(object sender, EventArgs e)
        public void DownLoad(object sender, EventArgs e)
        {
            foreach (SelectedRow item in ((RowSelectionModel)gpnlAttachment.SelectionModel.Primary).SelectedRows)
            {
                DMS_ATTACHMENT _model = _bllAttachment.GetOne(item.RecordID);

                var fileExt = Path.GetExtension(_model.FILE_NAME);
                // Rebuilds the disk name from FILE_PATH, FILE_ID and the stored name's extension;
                // a missing file makes the FileStream open throw.
                using (FileStream fs = new FileStream(GetDir(_model.FILE_PATH) + "/" + _model.FILE_ID + fileExt, FileMode.Open))
                {
                    byte[] bt = new byte[(int)fs.Length];
                    //调用Read方法将文件块加载到内存
                    fs.Read(bt, 0, bt.Length);
                    fs.Close();
                    Response.ContentType = "application/octet-stream";
                    //下载的文件名
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode(_model.FILE_NAME, System.Text.Encoding.UTF8));
                    //保存方法会把当前缓存中的内容写到客户端磁盘
                    Response.BinaryWrite(bt);
                    Response.Flush();
                    //释放缓存中的内容
                    Response.End();
                }
            }

        }
        #endregion
    }
}
