/*
 * Creates a new product file record, with its uploaded attachments, for the material given by the
 * ID query value. Uploads made before saving are held under a one-off key set on the first load.
 * The save checks three required form fields and maps the document type text to typeid 1, 2 or 3.
 * When "是" is chosen, it calls isdefault for the material and type. After Add succeeds, the
 * attachments are moved to the material id + "_No" + pf_id key that UploadBomDoc reads and deletes
 * by, and the dialog closes itself.
 */
using System;
using ALSAREL.Site.UserControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.DMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.WIS
{
    public class UploadBomDocEdit : PageBase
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
            // Until the record is saved its attachments are keyed to this page, e.g. "M100_No<guid>";
            // the save moves them to the record's own key, e.g. "M100_No42".
            if (!X.IsAjaxRequest)
                wucAttachmentUploaderExtend.ObjectID = Request.QueryString["ID"].ToString() + "_No" + Guid.NewGuid().ToString("N");
        }
        bllArchives _bllArchives = new bllArchives();
        protected void EditUserInfo_Click(object sender, EventArgs e)
        {
            // All three fields are required; if any is empty, the save stops with an alert and
            // nothing is written.
            if (Request.Form["Version"] == "" || Request.Form["IsDefault"] == "" || Request.Form["DocType"] == "")
            {
                X.Msg.Alert("提示", "必填项不能为空！").Show();
            }
            else
            {
                WIS_productfile _WIS_productfile = new WIS_productfile();
                _WIS_productfile.material_id = Request.QueryString["ID"].ToString();//BomID
                _WIS_productfile.version = Request.Form["Version"];//版本
                #region 判断当前附件类型
                // Any other text leaves typeid at the model's default.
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
                #region 设置是否默认
                if (Request.Form["IsDefault"].ToString() == "是")
                {
                    // Runs before the new record is added, so it can only act on records already
                    // stored for this material and type.
                    _bllArchives.isdefault(Request["ID"].ToString(), Convert.ToInt32(_WIS_productfile.typeid));
                }
                #endregion
                _WIS_productfile.isdefault = (Request.Form["IsDefault"].ToString() == "是") ? 1 : 0;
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
                // A new record gets identical create and update user and time values.
                _WIS_productfile.update_userid = _WIS_productfile.create_userid = new LoginUserInfo().UserID;
                _WIS_productfile.update_username = _WIS_productfile.create_username = new LoginUserInfo().UserName;
                _WIS_productfile.update_time = _WIS_productfile.create_time = DateTime.Now;
                // If Add returns false, nothing is shown and the uploads stay under the one-off
                // key.
                if (_bllArchives.Add(_WIS_productfile))
                {
                    // pf_id is read after Add, so the new key, e.g. "M100_No42", depends on Add
                    // having filled it in.
                    new bllAttachment().MoveToObject(wucAttachmentUploaderExtend.ObjectID, _WIS_productfile.material_id + "_No" + _WIS_productfile.pf_id);
                    X.Js.AddScript("window.parent.window.App.topWindow.close();");//关闭当前窗口;
                }
            }
        }
    }
}
