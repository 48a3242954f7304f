/*
 * Edits an existing product file record, chosen by the pfid query value, for the material given by
 * ID. Page_Load runs on every request. It points the uploader straight at the record's final key,
 * ID + "_No" + pfid, and reloads the record into the shared _WIS_productfile field and the form
 * controls. EditUserInfo_Click then changes that freshly loaded record from the posted values and
 * saves it with SaveEdit.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;

namespace ALSAREL.Site.WIS
{
    public class UploadBomDocEdit1 : PageBase
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnPIDPram;
        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.ComboBox DocType;
        protected global::Ext.Net.TextField Version;
        protected global::Ext.Net.ComboBox IsDefault;
        protected global::Ext.Net.Button SaveInfo;

        protected void Page_Load(object sender, EventArgs e)
        {
            
                // No temporary key is needed because the record and its pf_id already exist, so
                // new uploads land where UploadBomDoc looks for them.
                wucAttachmentUploaderExtend.ObjectID = Request.QueryString["ID"] + "_No"+Request.QueryString["pfid"];
                binddata();
            
        }

        /// <summary>
        /// Replaced by binddata on each request, so the save handler always edits the copy loaded
        /// during this request.
        /// </summary>
        WIS_productfile _WIS_productfile = new WIS_productfile();
        bllArchives _bllArchives = new bllArchives();
        protected void binddata()
        {
            // int.Parse throws if pfid is missing or not a number.
            _WIS_productfile = _bllArchives.GetOne(int.Parse(Request.QueryString["pfid"].ToString()));
            Version.Text = _WIS_productfile.version;
            IsDefault.Text = (_WIS_productfile.isdefault == 1) ? "是" : "否";
            // A typeid outside 1 to 3 leaves the type box as it was.
            switch (_WIS_productfile.typeid)
            {
                case 1:
                    DocType.Text = "产品图档";
                    break;
                case 2:
                    DocType.Text = "操作说明";
                    break;
                case 3:
                    DocType.Text = "检验说明";
                    break;
            }
        }
        protected void EditUserInfo_Click(object sender, EventArgs e)
        {
            if (Request.Form["Version"] == "" || Request.Form["IsDefault"] == "" || Request.Form["DocType"] == "")
            {
                X.Msg.Alert("提示", "必填项不能为空！").Show();
            }
            else
            {
                // Posted values are read from Request.Form; by this point binddata has already set
                // the controls back to the stored values.
                _WIS_productfile.version = Request.Form["Version"];
                #region 判断当前附件类型
                switch (Request.Form["DocType"].ToString())
                {
                    case "产品图档":
                        _WIS_productfile.typeid = 1;
                        break;
                    case "操作说明":
                        _WIS_productfile.typeid = 2;
                        break;
                    case "检验说明":
                        _WIS_productfile.typeid = 3;
                        break;
                }
                #endregion
                #region 判断是否默认文件
                if (Request.Form["IsDefault"].ToString() == "是")
                {
                    _bllArchives.isdefault(Request["ID"].ToString(), Convert.ToInt32(_WIS_productfile.typeid));
                }
                #endregion
                _WIS_productfile.isdefault = (Request.Form["IsDefault"].ToString() == "是") ? 1 : 0;
                _WIS_productfile.update_userid = new LoginUserInfo().UserID;
                _WIS_productfile.update_username = new LoginUserInfo().UserName;
                _WIS_productfile.update_time = DateTime.Now;
                // Only a positive SaveEdit result closes the dialog; otherwise it stays open with
                // no message.
                if (_bllArchives.SaveEdit(_WIS_productfile) > 0)
                {
                    X.Js.AddScript("window.parent.window.App.topWindow.close();");//关闭当前窗口;
                }
            }
        }
    }
}
