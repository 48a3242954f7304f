using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness.DMS;
using ALSAREL.Core.Model;
using ALSAREL.Site;
using Ext.Net;
using System;
using System.IO;

namespace DMS
{
    //附件上传静默前台接口
    public partial class AttachmentUploadHandler : PageBase
    {
     
    protected void Page_Load(object sender, EventArgs e)
    {
      bllAttachment _bllAttachment = new bllAttachment();
      string type = Request["type"];
      string objectId = Request["objectId"];
      Response.CacheControl = "no-cache";

      if (this.Page.Request.Files.Count > 0)
      {
        for (int i = 0; i < this.Page.Request.Files.Count; i++)
        {
          System.Web.HttpPostedFile file = this.Page.Request.Files[i];
          if (file.ContentLength > 0)
          {
            DMS_ATTACHMENT attModel = new DMS_ATTACHMENT();
            attModel.OBJECT_ID = objectId;                     //工序号,工单号
            attModel.OBJECT_TYPE = decimal.Parse(type);                 //附件类型  
            attModel.FILE_NAME = file.FileName;                //文件名称
            attModel.FILE_ID = CommonHelper.GetGuid;                 //附件ID
            attModel.UPLOAD_DATE = DateTime.Now;               //上传时间
            attModel.UPLOAD_USER = new LoginUserInfo().UserID;  //上传人

            string _yyyyMMdd=DateTime.Now.ToString("yyyyMMdd");
            var uploadPath = ALSAREL.Site.WIS.FileHelper.AttachmentsRoot + "/" + type.ToString() + "/" + _yyyyMMdd;
            var fileUploadPath = ALSAREL.Site.UserControls.FileHelper.GetAttachmentUploadPath(uploadPath, true);
            var fileExt = Path.GetExtension(attModel.FILE_NAME);
            file.SaveAs(fileUploadPath + "/" + attModel.FILE_ID + fileExt);
            attModel.FILE_PATH = uploadPath;
            _bllAttachment.Add(attModel);              
          }
        }
      }  
    }
    }
}
